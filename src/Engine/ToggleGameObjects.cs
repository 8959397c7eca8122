/*
 * Flips the active state of every assigned GameObject, once on Awake when runOnAwake is set and
 * again on each ToggleGameObjectsAction call.
 */
using System;
using UnityEngine;

namespace Game.Engine
{
    [Serializable]
    public sealed class ToggleGameObjects : MonoBehaviour {
        [SerializeField] private GameObject[] gameObjects;
        [SerializeField] private bool runOnAwake;

        private void Awake()
        {
            if (runOnAwake)
            {
                ToggleGameObjectsAction();
            }
        }

        public void ToggleGameObjectsAction()
        {
            foreach (var go in gameObjects)
            {
                if (go)
                {
                    // Uses activeSelf, so a child hidden only by an inactive parent still counts
                    // as active and gets turned off.
                    go.SetActive(!go.activeSelf);
                }
            }
        }
    }
}
