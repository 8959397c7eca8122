/*
 * Shows the assigned selectable object when any collision starts and hides it when any collision
 * ends. With two contacts at once, the first exit hides it while the other still touches.
 */
using UnityEngine;

namespace Game.Engine
{
    [DisallowMultipleComponent]
    public sealed class ColliderSelectableComponent : MonoBehaviour
    {
        [SerializeField] private Transform selectable;

        private void OnCollisionEnter(Collision collision)
        {
            selectable.gameObject.SetActive(true);
        }

        private void OnCollisionExit(Collision other)
        {
            selectable.gameObject.SetActive(false);
        }
    }
}
