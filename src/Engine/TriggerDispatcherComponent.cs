/*
 * Passes Unity's trigger enter and exit callbacks on as C# events carrying the other collider, so
 * code without its own MonoBehaviour can react to trigger overlaps.
 */
using System;
using UnityEngine;

namespace Game.Engine
{
    [DisallowMultipleComponent]
    public sealed class TriggerDispatcherComponent : MonoBehaviour
    {
        public event Action<Collider> OnEnter;
        public event Action<Collider> OnExit;

        private void OnTriggerEnter(Collider other)
        {
            OnEnter?.Invoke(other);
        }

        private void OnTriggerExit(Collider other)
        {
            OnExit?.Invoke(other);
        }
    }
}
