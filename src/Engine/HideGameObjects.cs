/*
 * Deactivates a configured list of GameObjects, either from Awake when runOnAwake is set or
 * whenever HideGameObjectsAction is called.
 */
namespace Game.Engine
{
    using System;
    using UnityEngine;

    [Serializable]
    public sealed class HideGameObjects : MonoBehaviour
    {
        [SerializeField] private GameObject[] gameObjects;
        [SerializeField] private bool runOnAwake;

        private void Awake()
        {
            if (runOnAwake) HideGameObjectsAction();
        }
        
        public void HideGameObjectsAction()
        {
            foreach (var go in gameObjects)
            {
                // Unity's bool check skips entries that are unassigned or already destroyed.
                if (go) go.SetActive(false);
            }
        }
    }
}
