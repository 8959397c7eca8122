/*
 * Holds an array of waypoint transforms and hides each of their objects on Awake. The objects
 * become invisible while their transforms can still be read.
 */
using UnityEngine;

namespace Game.Engine
{
    public sealed class WayPoints : MonoBehaviour
    {
        public Transform[] transforms;

        private void Awake()
        {
            foreach (var point in transforms)
            {
                point.gameObject.SetActive(false);
            }
        }
    }
}
