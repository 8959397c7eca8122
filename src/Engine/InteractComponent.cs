/*
 * Configures and drives interaction raycasting for an owner. Compose builds the ray origin from a
 * supplied position plus an offset and the direction from a supplied value, then creates an
 * InteractSelectableMechanic that tracks what lies under the ray. OnUpdate and the primary and
 * secondary handlers forward to that mechanic only while canInteract is true. Compose must run
 * before any of them, since the mechanic is null until then. Dispose releases both interaction
 * events.
 */
namespace Game.Engine
{
    using System;
    using UnityEngine;
    using Atomic.Behaviours;
    using Atomic.Elements;

    [Serializable]
    public class InteractComponent : IDisposable, IUpdate, ILogic
    {
        [SerializeField] private bool canInteract = true;
        
        [SerializeField] private LayerMask interactLayerMask;

        /// <summary>
        /// Added to the supplied position, so by default the ray starts half a unit above it.
        /// </summary>
        [SerializeField] private Vector3 interactOffset = new (0, 0.5f, 0);
        
        [SerializeField] private float interactMaxDistance = 1f;
        
        [SerializeField] private AtomicFunction<Vector3> interactPosition;
        
        [SerializeField] private AtomicFunction<Vector3> interactDirection;
        
        public AtomicEvent<Content.Scripts.IInteractComponent> interactEnterEvent;
        public AtomicEvent<Content.Scripts.IInteractComponent> interactExitEvent;

        private InteractSelectableMechanic _interactSelectableMechanic;

        private AtomicBehaviour _owner;

        /// <summary>
        /// The debug settings are only passed on to the mechanic for drawing its ray.
        /// </summary>
        public void Compose(AtomicBehaviour owner, DebugComponent debugComponent,  IAtomicValue<Vector3> position, IAtomicValue<Vector3> direction)
        {
            _owner = owner;
            
            interactPosition.Compose(() => position.Value + interactOffset);
            interactDirection.Compose(() => direction.Value);
            
            // Max distance and layer mask are copied here by value, so inspector changes made
            // after Compose do not reach the mechanic.
            _interactSelectableMechanic = new InteractSelectableMechanic(debugComponent, interactPosition, interactDirection, interactMaxDistance, interactLayerMask, interactEnterEvent, interactExitEvent);
        }

        public void InteractPrimaryHandler()
        {
            if (canInteract)
            {
                _interactSelectableMechanic.InteractPrimaryHandler(_owner);
            }
        }

        public void InteractSecondaryHandler()
        {
            if (canInteract)
            {
                _interactSelectableMechanic.InteractSecondaryHandler(_owner);
            }
        }
        
        public void OnUpdate(float deltaTime)
        {
            if (canInteract)
            {
                _interactSelectableMechanic.OnUpdate(deltaTime);
            }
        }

        /// <summary>
        /// Only the events are released; the mechanic keeps its current selection.
        /// </summary>
        public void Dispose()
        {
            interactEnterEvent?.Dispose();
            interactExitEvent?.Dispose();
        }
    }
}
