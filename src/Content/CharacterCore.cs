using System;
using Atomic.Behaviours;
using Atomic.Objects;
using Game.Engine;
using UnityEngine;

namespace Game.Content
{
    /// <summary>
    /// Movement, rotation and interaction of a character; the view and anim sections read it.
    /// </summary>
    [Serializable]
    public sealed class CharacterCore : IDisposable, IUpdate, IFixedUpdate, ILogic
    {
        [Section]
        [SerializeField]
        private MoveRotateTransformMechanic moveRotateTransform;

        [Section]
        [SerializeField]
        private InteractComponent interactComponent;

        [SerializeField]
        private DebugComponent debugComponent;

        public MoveRotateTransformMechanic MoveRotateTransform => moveRotateTransform;

        /// <summary>
        /// The interaction ray is cast from the transform's position along its forward, so the
        /// move/rotate section composes first.
        /// </summary>
        public void Compose(AtomicBehaviour owner)
        {
            moveRotateTransform.Compose();

            var transformComponent = moveRotateTransform.TransformComponent;
            interactComponent.Compose(owner, debugComponent, transformComponent.Position, transformComponent.Forward);
        }

        public void OnUpdate(float deltaTime)
        {
            interactComponent.OnUpdate(deltaTime);
        }

        public void OnFixedUpdate(float deltaTime)
        {
            moveRotateTransform.OnFixedUpdate(deltaTime);
        }

        public void InteractPrimaryHandler()
        {
            interactComponent.InteractPrimaryHandler();
        }

        public void InteractSecondaryHandler()
        {
            interactComponent.InteractSecondaryHandler();
        }

        public void Dispose()
        {
            moveRotateTransform.Dispose();
            interactComponent.Dispose();
        }
    }
}
