/*
 * Defines how an object reacts to being targeted and used. InteractComponent shows highlight
 * objects while targeted and caches the latest hit point. Primary use hands off to PickupMechanic
 * when both sides have an IPickupComponent, and secondary use pushes the Rigidbody away from the
 * user. Each use ends by raising its Unity event.
 */
using System;
using Atomic.Behaviours;
using Atomic.Elements;
using Game.Engine;
using UnityEngine;
using UnityEngine.Events;

namespace Game.Content.Scripts
{
    public interface IInteractComponent
    {
        string GetName();
        string GetTag();
        void InteractEnter();
        void InteractStay(Vector3 hitPoint, Vector3 hitNormal);
        void InteractExit();
        bool CanInteractPrimary();
        void InteractPrimary(AtomicBehaviour owner);
        bool CanInteractSecondary();
        void InteractSecondary(AtomicBehaviour owner);
    }

    [DisallowMultipleComponent]
    public class InteractComponent : MonoBehaviour, IInteractComponent
    {
        [SerializeField]
        private DebugComponent debugComponent;
        
        [SerializeField] 
        private GameObject[] selectableGameObjects;
        
        [SerializeField]
        private EmptyUnityEvent onInteractPrimary;
        
        [SerializeField]
        private EmptyUnityEvent onInteractSecondary;

        private PickupMechanic _pickupMechanic;
        /// <summary>
        /// Holds the last values passed to InteractStay, Vector3.zero until the first call.
        /// </summary>
        private Vector3 _hitPoint;
        private Vector3 _hitNormal;
        
        /// <summary>
        /// Optional; without a Rigidbody, secondary use only raises its event.
        /// </summary>
        private Rigidbody _rigidbody;

        private void Awake()
        {
            _rigidbody = GetComponent<Rigidbody>();
            _pickupMechanic = new PickupMechanic();
        }

        public string GetName()
        {
            return gameObject.name;
        }

        public string GetTag()
        {
            return gameObject.tag;
        }

        public void InteractStay(Vector3 hitPoint, Vector3 hitNormal)
        {
            _hitPoint = hitPoint;
            _hitNormal = hitNormal;
        }

        public bool CanInteractPrimary()
        {
            return true;
        }

        public bool CanInteractSecondary()
        {
            return true;
        }

        public void InteractPrimary(AtomicBehaviour owner)
        {
            if (CanInteractPrimary() == false)
            {
                return;
            }
            
            // Both this object and the owner need an IPickupComponent; otherwise no transfer is
            // tried, but the event below still fires.
            if (TryGetComponent(out IPickupComponent pickupThisComponent) && 
                owner.TryGetComponent(out IPickupComponent pickupOwnerComponent))
            {
                _pickupMechanic.PickupMechanicInteract(pickupThisComponent, pickupOwnerComponent);
            }
            
            onInteractPrimary?.Invoke(EventArgs.Empty);
        }

        public virtual void InteractSecondary(AtomicBehaviour owner)
        {
            if (CanInteractSecondary() == false)
            {
                return;
            }

            if (_rigidbody)
            {
                // The vector is not normalized, so the push grows with distance. For example, an
                // owner at the origin and a hit at (2, 0, 0) gives an impulse of (20, 0, 0).
                var direction = _hitPoint - owner.transform.position;
                var pushForce = 10.0f;
                
                if (debugComponent.debugEnabled)
                {
                    // Draws the same scaled vector the impulse uses, for debugLongDuration
                    // seconds.
                    Debug.DrawLine(owner.transform.position, owner.transform.position + direction * pushForce, debugComponent.debugColor, debugComponent.debugLongDuration);
                }
            
                // Impulse mode applies the force at once, taking the body's mass into account.
                _rigidbody.AddForce(direction * pushForce, ForceMode.Impulse);
            }
            
            onInteractSecondary?.Invoke(EventArgs.Empty);
        }

        public void InteractEnter()
        {
            // Null or destroyed entries are skipped; InteractExit hides the same set.
            foreach (var obj in selectableGameObjects)
            {
                if (obj)
                {
                    obj.SetActive(true);
                }
            }
        }

        public void InteractExit()
        {
            foreach (var obj in selectableGameObjects)
            {
                if (obj)
                {
                    obj.SetActive(false);
                }
            }
        }
    }
}
