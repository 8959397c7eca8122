/*
 * Raises an inspector-configured event once, when Unity calls Awake on this component, passing
 * EventArgs.Empty.
 */
namespace Game.Engine
{
    using System;
    using UnityEngine;
    
    [Serializable]
    public sealed class AwakeComponent : MonoBehaviour
    {
        [SerializeField] private EmptyUnityEvent onAwake;

        private void Awake()
        {
            onAwake?.Invoke(EventArgs.Empty);
        }
    }
}
