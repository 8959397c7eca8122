/*
 * Casts a ray each update from the supplied position along the supplied direction and tracks which
 * IInteractComponent it hits. When the hit target changes, the old one gets InteractExit and the
 * new one InteractEnter, each also raising the matching event; while the same target stays hit it
 * receives InteractStay with the hit point and normal. A miss, or a hit on a collider without the
 * component, exits and clears the selection. Primary and secondary interactions go only to the
 * current selection, so they do nothing while nothing is selected.
 */
namespace Game.Engine
{
    using UnityEngine;
    using Atomic.Behaviours;
    using Atomic.Elements;
    using Content.Scripts;

    public sealed class InteractSelectableMechanic : IUpdate
    {
        private readonly DebugComponent _debugComponent;
        private readonly IAtomicValue<Vector3> _position;
        private readonly IAtomicValue<Vector3> _direction;
        private readonly float _maxDistance;
        private readonly LayerMask _layerMask;
        private readonly IAtomicEvent<IInteractComponent> _enterEvent;
        private readonly IAtomicEvent<IInteractComponent> _exitEvent;

        /// <summary>
        /// Current target; null whenever the ray hits nothing interactive.
        /// </summary>
        private IInteractComponent _selectedInteractComponent;
        private Vector3 _selectedHitPoint;
        private Vector3 _selectedNormal;
        
        public InteractSelectableMechanic(
            DebugComponent debugComponent, 
            IAtomicValue<Vector3> position, 
            IAtomicValue<Vector3> direction, 
            float maxDistance, 
            LayerMask layerMask, 
            IAtomicEvent<IInteractComponent> enterEvent, 
            IAtomicEvent<IInteractComponent> exitEvent)
        {
            _debugComponent = debugComponent;
            _position = position;
            _direction = direction;
            _maxDistance = maxDistance;
            _layerMask = layerMask;
            _enterEvent = enterEvent;
            _exitEvent = exitEvent;
        }

        public void OnUpdate(float deltaTime)
        {
            var ray = new Ray(_position.Value, _direction.Value);

            if (_debugComponent.debugEnabled)
            {
                // The debug line always spans the full max distance, whether or not something was
                // hit.
                Debug.DrawRay(ray.origin, ray.direction * _maxDistance, _debugComponent.debugColor, _debugComponent.debugDuration);
            }
            
            if (Physics.Raycast(_position.Value, _direction.Value, out var hit, _maxDistance, _layerMask))
            {
                // Looks only on the hit collider's own GameObject, so a component on a parent is
                // not found.
                if (hit.collider.TryGetComponent<IInteractComponent>(out var interactComponent))
                {
                    // On the first frame a new target is hit it only gets Enter; Stay starts on
                    // the next frame it is still hit.
                    if (_selectedInteractComponent != interactComponent)
                    {
                        // The previous target exits before the new one enters, so listeners never
                        // see two selections at once.
                        if (_selectedInteractComponent != null) InteractExit(_selectedInteractComponent);
                       
                        _selectedInteractComponent = interactComponent;
                        InteractEnter(_selectedInteractComponent);
                    }
                    else
                    {
                        InteractStay(_selectedInteractComponent, hit.point, hit.normal);
                    }
                }
                else
                {
                    // A non-interactive collider blocks the ray, so it ends the selection just
                    // like a miss.
                    if (_selectedInteractComponent != null)
                    {
                        InteractExit(_selectedInteractComponent);
                        _selectedInteractComponent = null;
                    }
                }
            }
            else
            {
                if (_selectedInteractComponent != null)
                {
                    InteractExit(_selectedInteractComponent);
                    _selectedInteractComponent = null;
                }
            }
        }
        
        /// <summary>
        /// The component is notified first, then event subscribers.
        /// </summary>
        private void InteractEnter(IInteractComponent interactComponent)
        {
            interactComponent.InteractEnter();
            _enterEvent?.Invoke(interactComponent);
        }
        
        private void InteractStay(IInteractComponent interactComponent, Vector3 hitPoint, Vector3 hitNormal)
        {
            interactComponent.InteractStay(hitPoint, hitNormal);
        }
        
        private void InteractExit(IInteractComponent interactComponent)
        {
            interactComponent.InteractExit();
            _exitEvent?.Invoke(interactComponent);
        }

        public IInteractComponent GetSelectedInteractComponent()
        {
            return _selectedInteractComponent;
        }

        /// <summary>
        /// The owner is passed so the target can act on whoever interacted.
        /// </summary>
        public void InteractPrimaryHandler(AtomicBehaviour owner)
        {
            if (_selectedInteractComponent != null) _selectedInteractComponent.InteractPrimary(owner);
        }
   
        public void InteractSecondaryHandler(AtomicBehaviour owner)
        {
            if (_selectedInteractComponent != null) _selectedInteractComponent.InteractSecondary(owner);
        }
    }   
}
