/*
 * Holds two serialized groupings of transform, move and rotation components. The collection only
 * composes and disposes them. The mechanic's Compose also builds move and smooth-rotate mechanics,
 * which read the components' condition, direction and speed values and write the Transform's
 * position and rotation on each fixed step. Compose must run before OnFixedUpdate, since the inner
 * mechanics are created there.
 */
using System;
using Atomic.Behaviours;
using Atomic.Elements;
using Atomic.Objects;
using Game.Engine;
using UnityEngine;

namespace Game.Content
{
    /// <summary>
    /// Only components, no mechanics
    /// </summary>
    [Serializable]
    public sealed class MoveRotateTransformCollection : IDisposable
    {
        [Section]
        [SerializeField]
        private TransformComponent transformComponent;

        [Section]
        [SerializeField]
        private MoveComponent moveComponent;

        [Section]
        [SerializeField]
        private RotationComponent rotationComponent;

        public TransformComponent TransformComponent => transformComponent;
        public MoveComponent MoveComponent => moveComponent;
        public RotationComponent RotationComponent => rotationComponent;

        /// <summary>
        /// Composes transform, move and rotation in that order, and offers no per-frame update.
        /// </summary>
        public void Compose()
        {
            transformComponent.Let(it => { it.Compose(); });

            moveComponent.Let(it => { it.Compose(); });

            rotationComponent.Let(it => { it.Compose(); });
        }

        public void Dispose()
        {
            moveComponent.Dispose();
            rotationComponent.Dispose();
        }
    }

    [Serializable]
    public sealed class MoveRotateTransformMechanic : IDisposable, IFixedUpdate
    {
        [Section]
        [SerializeField]
        private TransformComponent transformComponent;

        [Section]
        [SerializeField]
        private MoveComponent moveComponent;

        [Section]
        [SerializeField]
        private RotationComponent rotationComponent;

        private MoveDirectionMechanic _moveDirectionMechanic;
        private SmoothRotateMechanic _smoothRotateMechanic;

        public TransformComponent TransformComponent => transformComponent;
        public MoveComponent MoveComponent => moveComponent;
        public RotationComponent RotationComponent => rotationComponent;

        /// <summary>
        /// The inner mechanics are built only after all three components are composed, and they
        /// take their condition, direction and speed values from those components.
        /// </summary>
        public void Compose()
        {
            transformComponent.Let(it => { it.Compose(); });

            moveComponent.Let(it => { it.Compose(); });

            rotationComponent.Let(it => { it.Compose(); });

            // Getter and setter lambdas over transform.position let the mechanic read and write
            // the live Transform instead of holding a copy.
            _moveDirectionMechanic = new MoveDirectionMechanic(moveComponent.MoveCondition,
                transformComponent.Transform.AsProperty(it => it.position, (it, value) => it.position = value),
                moveComponent.MoveDirection,
                moveComponent.MoveSpeed);

            _smoothRotateMechanic = new SmoothRotateMechanic(rotationComponent.RotationCondition,
                transformComponent.Transform.AsProperty(it => it.rotation, (it, value) => it.rotation = value),
                rotationComponent.RotationDirection,
                rotationComponent.RotationSpeed);
        }

        /// <summary>
        /// Movement runs before rotation on each step. If Compose has not run, both fields are null
        /// and these calls throw.
        /// </summary>
        public void OnFixedUpdate(float deltaTime)
        {
            _moveDirectionMechanic.OnFixedUpdate(deltaTime);
            _smoothRotateMechanic.OnFixedUpdate(deltaTime);
        }

        public void Dispose()
        {
            moveComponent.Dispose();
            rotationComponent.Dispose();
        }
    }
}
