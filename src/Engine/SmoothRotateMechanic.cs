/*
 * Each fixed update, when rotation is allowed and the direction is non-zero, turns the rotation
 * variable part of the way toward facing that direction, with world up as the up axis.
 */
namespace Game.Engine
{
    using UnityEngine;
    using Atomic.Behaviours;
    using Atomic.Elements;

    public sealed class SmoothRotateMechanic : IFixedUpdate
    {
        private readonly IAtomicValue<bool> _canRotate;
        private readonly IAtomicVariable<Quaternion> _rotateRotation;
        private readonly IAtomicValue<Vector3> _rotateDirection;
        private readonly IAtomicVariable<float> _rotateSpeed;

        public SmoothRotateMechanic(
            IAtomicValue<bool> canRotate, 
            IAtomicVariable<Quaternion> rotateRotation, 
            IAtomicValue<Vector3> rotateDirection, 
            IAtomicVariable<float> rotateSpeed)
        {
            _canRotate = canRotate;
            _rotateRotation = rotateRotation;
            _rotateDirection = rotateDirection;
            _rotateSpeed = rotateSpeed;
        }
        
        public void OnFixedUpdate(float deltaTime)
        {
            if (!_canRotate.Value) return;
            
            var direction = _rotateDirection.Value;
            // LookRotation has no facing for a zero vector, so zero input keeps the current
            // rotation.
            if (direction == Vector3.zero) return;
            
            var toRotation = Quaternion.LookRotation(direction, Vector3.up);

            // Slerp clamps t to 0..1; speed 12 at delta 0.02 covers 0.24 of the remaining angle
            // per step, easing out as it closes in, and a t of 1 or more snaps straight to the
            // target.
            var t = _rotateSpeed.Value * deltaTime;

            _rotateRotation.Value = Quaternion.Slerp(_rotateRotation.Value, toRotation, t);
        }
    }
}
