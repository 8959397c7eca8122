/*
 * Raises an inspector-configured event every time the component is enabled, including its first
 * activation.
 */
namespace Game.Engine
{
    using System;
    using UnityEngine;
    
    [Serializable]
    public sealed class EnableComponent : MonoBehaviour
    {
        [SerializeField] private EmptyUnityEvent onEnable;

        private void OnEnable()
        {
            onEnable?.Invoke(EventArgs.Empty);
        }
    }
}
