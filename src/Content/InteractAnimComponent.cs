/*
 * Fires an Animator trigger and passes the clip's matching animation event on to a serialized
 * Unity event. The dispatcher subscription made in Awake is removed in OnDestroy.
 */
using System;
using Game.Engine;
using UnityEngine;
using UnityEngine.Events;

namespace Game.Content
{
    [DisallowMultipleComponent]
    public class InteractAnimComponent : MonoBehaviour
    {
        private const string Interact = "Interact";
        [SerializeField] 
        private Animator animator;
        [SerializeField] 
        private AnimatorDispatcher animatorDispatcher;
        [SerializeField] 
        private EmptyUnityEvent onInteract;


        private void Awake()
        {
            animatorDispatcher.OnAnimEvent += AnimatorDispatcherOnOnAnimEvent;
        }
        private void AnimatorDispatcherOnOnAnimEvent(string animevent)
        {
            // The check uses the lowercased name, so the clip's event must be named "interact"
            // even though the trigger is "Interact".
            if (animevent == Interact.ToLower())
            {
                onInteract?.Invoke(EventArgs.Empty);
            }
        }

        public void SetTriggerInteract()
        {
            animator.SetTrigger(Interact);
        }

        private void OnDestroy()
        {
            animatorDispatcher.OnAnimEvent -= AnimatorDispatcherOnOnAnimEvent;
        }
    }
}
