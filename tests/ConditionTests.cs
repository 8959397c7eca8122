/*
 * Checks the move and rotation conditions of a character and the AndExpression behind them. While
 * a condition member is false, a second of frames leaves position or facing unchanged and the
 * moving or rotating flag false; once every member is true, the same second moves 3.5 units or
 * turns to face the direction. AndExpression is expected to be true when empty, to pass its
 * argument to members in the order added and to stop at the first false one, which the recording
 * Member shows.
 */
using System.Collections.Generic;
using Atomic.Elements;
using Game.Engine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public sealed class ConditionTests : SceneTest
    {
        /// <summary>
        /// Records each argument it receives and returns a fixed result, showing which members were
        /// reached.
        /// </summary>
        private sealed class Member : IAtomicFunction<int, bool>
        {
            private readonly bool _result;
            public readonly List<int> Seen = new();

            public Member(bool result) => _result = result;

            public bool Invoke(int args)
            {
                Seen.Add(args);
                return _result;
            }
        }

        [Fact]
        public void FalseMoveConditionMemberStopsMovingAndAllTrueMovesSpeedTimesTime()
        {
            var character = Character();
            var move = character.core.MoveRotateTransform.MoveComponent;
            var allowed = new AtomicVariable<bool>(false);
            move.MoveCondition.Add(new AtomicVariable<bool>(true));
            // One false member among true ones is enough to block movement.
            move.MoveCondition.Add(allowed);
            move.MoveDirection.Value = Vector3.right;

            EngineHost.Run(1f);
            // Tolerance 0: not even part of a step may be taken while blocked.
            Near(Vector3.zero, character.transform.position, 0f);
            Assert.False(move.IsMoving.Value);

            allowed.Value = true;
            EngineHost.Run(1f);
            Near(new Vector3(3.5f, 0f, 0f), character.transform.position);
            Assert.True(move.IsMoving.Value);
        }

        [Fact]
        public void FalseRotationConditionMemberStopsTurningAndAllTrueTurns()
        {
            var character = Character();
            var rotation = character.core.MoveRotateTransform.RotationComponent;
            var allowed = new AtomicVariable<bool>(false);
            rotation.RotationCondition.Add(allowed);
            rotation.RotationDirection.Value = Vector3.right;

            EngineHost.Run(1f);
            // The character starts facing +z and must not turn at all while blocked.
            Near(Vector3.forward, character.transform.forward, 0f);
            Assert.False(rotation.IsRotating.Value);

            allowed.Value = true;
            EngineHost.Run(1f);
            Near(Vector3.right, character.transform.forward);
        }

        [Fact]
        public void AndExpressionPassesItsArgumentToEachMemberAndStopsAtTheFirstFalse()
        {
            var expression = new AndExpression<int>();
            Assert.True(expression.Invoke(7));

            Member first = new(true), second = new(false), third = new(true);
            expression.Add(first);
            expression.Add(second);
            expression.Add(third);

            Assert.False(expression.Invoke(7));
            Assert.Equal(new[] { 7 }, first.Seen);
            Assert.Equal(new[] { 7 }, second.Seen);
            // The third member is never called, because the second returned false first.
            Assert.Empty(third.Seen);
        }
    }
}
