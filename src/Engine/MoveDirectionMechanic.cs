/*
 * Each fixed update, when the can-move value is true, advances the position variable by direction
 * times speed times the step's delta time.
 */
namespace Game.Engine
{
    using UnityEngine;
    using Atomic.Behaviours;
    using Atomic.Elements;

    public sealed class MoveDirectionMechanic : IFixedUpdate
    {
        private readonly IAtomicValue<bool> _canMoving;

        private readonly IAtomicValue<float> _moveSpeed;
        
        private readonly IAtomicValue<Vector3> _moveDirection;
        
        private readonly IAtomicVariable<Vector3> _movePosition;

        public MoveDirectionMechanic(IAtomicValue<bool> canMoving, IAtomicVariable<Vector3> movePosition, IAtomicValue<Vector3> moveDirection, IAtomicValue<float> moveSpeed)
        {
            _canMoving = canMoving;
            _movePosition = movePosition;
            _moveSpeed = moveSpeed;
            _moveDirection = moveDirection;
        }

        public void OnFixedUpdate(float deltaTime)
        {
            if (!_canMoving.Value) return;
            
            // Example: direction (1,0,0), speed 3.5 and delta 0.02 add (0.07,0,0); the direction
            // is not normalized, so its length scales the step.
            _movePosition.Value += _moveDirection.Value * (_moveSpeed.Value * deltaTime);
        }
    }
}
