/*
 * Activates every assigned GameObject, once on Awake when runOnAwake is set and again on each
 * ShowGameObjectsAction call.
 */
using System;
using UnityEngine;

namespace Game.Engine
{
    [Serializable]
    public sealed class ShowGameObjects : MonoBehaviour
    {
        [SerializeField] private GameObject[] gameObjects;
        [SerializeField] private bool runOnAwake;

        private void Awake()
        {
            if (runOnAwake)
            {
                ShowGameObjectsAction();
            }
        }

        public void ShowGameObjectsAction()
        {
            foreach (var go in gameObjects)
            {
                // Unassigned or destroyed entries count as false under Unity's object check and
                // are skipped.
                if (go)
                {
                    go.SetActive(true);
                }
            }
        }
    }
}
