/*
 * Shows the assigned selectable object when any collider enters this trigger and hides it when any
 * collider leaves, however many still overlap.
 */
using UnityEngine;

namespace Game.Engine
{
    [DisallowMultipleComponent]
    public sealed class TriggerSelectableComponent : MonoBehaviour
    {
        [SerializeField] private Transform selectable;

        private void OnTriggerEnter(Collider other)
        {
            selectable.gameObject.SetActive(true);
        }

        private void OnTriggerExit(Collider other)
        {
            selectable.gameObject.SetActive(false);
        }
    }
}
