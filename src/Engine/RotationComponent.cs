/*
 * Holds rotation state that is exposed by key through Get attributes: speed (12 by default), the
 * direction to face, an AND of extra rotation conditions and a derived isRotating flag. Compose
 * wires isRotating and must run before it is read; Dispose releases the speed and direction
 * variables.
 */
namespace Game.Engine
{
    using System;
    using UnityEngine;
    using Atomic.Elements;
    using Atomic.Objects;

    [Serializable]
    public sealed class RotationComponent : IDisposable
    {
        public IAtomicVariable<float> RotationSpeed => rotationSpeed;
        
        [Get(RotationAPI.RotationSpeed, false)]
        [SerializeField] private AtomicVariable<float> rotationSpeed = new (12);

        public IAtomicVariable<Vector3> RotationDirection => rotationDirection;
        
        [Get(RotationAPI.RotationDirection, false)]
        [SerializeField] private AtomicVariable<Vector3> rotationDirection;

        public IAtomicFunction<bool> IsRotating => isRotating;
        
        [Get(RotationAPI.IsRotating, false)]
        [SerializeField] private AtomicFunction<bool> isRotating;

        public AndExpression RotationCondition => rotationCondition;
        
        [Get(RotationAPI.RotationCondition, false)]
        [SerializeField] private AndExpression rotationCondition;
        
        public void Compose()
        {
            // A zero direction short-circuits the &&, so the conditions are evaluated only while a
            // direction is set.
            isRotating.Compose(() => rotationDirection.Value.sqrMagnitude > 0 && rotationCondition.Invoke());
        }

        public void Dispose()
        {
            rotationSpeed?.Dispose();
            rotationDirection?.Dispose();
        }
    }
}
