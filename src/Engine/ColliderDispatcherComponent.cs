/*
 * Passes Unity's collision enter and exit callbacks on as C# events, so other code can react to
 * this object's contacts without its own MonoBehaviour. Nothing is raised when there are no
 * subscribers.
 */
using System;
using UnityEngine;

namespace Game.Engine
{
    [DisallowMultipleComponent]
    public sealed class ColliderDispatcherComponent : MonoBehaviour
    {
        public event Action<Collision> OnEnter;
        public event Action<Collision> OnExit;

        private void OnCollisionEnter(Collision other)
        {
            OnEnter?.Invoke(other);
        }

        private void OnCollisionExit(Collision other)
        {
            OnExit?.Invoke(other);
        }
    }
}
