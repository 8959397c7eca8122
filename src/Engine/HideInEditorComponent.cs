/*
 * Deactivates the listed GameObjects during Awake, but only inside the Unity editor; player builds
 * leave them untouched.
 */
namespace Game.Engine
{
    using System;
    using UnityEngine;
    
    [Serializable]
    public sealed class HideInEditorComponent : MonoBehaviour
    {
        [SerializeField] private GameObject[] hideGameObjects;
        
        void Awake()
        {
            if (!Application.isEditor) return;
            foreach (var go in hideGameObjects)
            {
                if (go) go.SetActive(false);
            }
        }
    }
}
