/*
 * Copies the character core's movement state into an Animator on each physics step. Compose must
 * run before OnFixedUpdate, because the core reference is only set there.
 */
using System;
using Atomic.Behaviours;
using Atomic.Elements;
using Atomic.Objects;
using Game.Engine;
using UnityEngine;

namespace Game.Content
{
    [Serializable]
    public sealed class CharacterAnim : IDisposable, IFixedUpdate, ILogic
    {
        public const string IsMoving = "IsMoving";

        [Get(AnimatorAPI.Animator)] public Animator animator;
        [Get(AnimatorAPI.Dispatcher)] public AnimatorDispatcher dispatcher;

        private CharacterCore _core;

        public void Compose(CharacterCore core)
        {
            _core = core;
        }

        public void OnFixedUpdate(float deltaTime)
        {
            // Animator writes are skipped while the animator's object is inactive by its own flag,
            // since activeSelf ignores the parent's state.
            if (animator.gameObject.activeSelf)
            {
                animator.SetBool(IsMoving, _core.MoveRotateTransform.MoveComponent.IsMoving.Value);
            }
        }
        
        public void Dispose()
        {
        }
    }
}
