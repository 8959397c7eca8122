/*
 * Holds movement state that is exposed by key through Get attributes: speed (3.5 by default),
 * direction, an AND of extra move conditions and a derived isMoving flag. Compose wires isMoving
 * and must run before it is read; Dispose releases the speed and direction variables.
 */
namespace Game.Engine
{
    using System;
    using UnityEngine;
    using Atomic.Elements;
    using Atomic.Objects;

    [Serializable]
    public class MoveComponent : IDisposable
    {
        public IAtomicVariable<float> MoveSpeed => moveSpeed;
        
        [Get(MovementAPI.MoveSpeed, false)]
        [SerializeField] private AtomicVariable<float> moveSpeed = new (3.5f);

        public IAtomicVariable<Vector3> MoveDirection => moveDirection;
        
        [Get(MovementAPI.MoveDirection, false)]
        [SerializeField] private AtomicVariable<Vector3> moveDirection;

        public IAtomicFunction<bool> IsMoving => isMoving;
        
        [Get(MovementAPI.IsMoving, false)]
        [SerializeField] private AtomicFunction<bool> isMoving;

        public AndExpression MoveCondition => moveCondition;
        
        [Get(MovementAPI.MoveCondition, false)]
        [SerializeField] private AndExpression moveCondition;
        
        public void Compose()
        {
            // A zero direction short-circuits the &&, so the conditions are evaluated only while a
            // direction is set.
            isMoving.Compose(() => moveDirection.Value.sqrMagnitude > 0 && moveCondition.Invoke());
        }

        public void Dispose()
        {
            moveDirection?.Dispose();
            moveSpeed?.Dispose();
        }
    }
}
