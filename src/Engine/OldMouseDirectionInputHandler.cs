/*
 * Turns the mouse cursor into a flat look direction. Every frame it casts a ray from the camera
 * through the cursor and subtracts the inputLookAtPosition value from the hit point. It then drops
 * the vertical part and publishes the normalized result. PlayerInputMoveRotateController writes
 * that look-at position each frame.
 */
using System;
using Atomic.Behaviours;
using Atomic.Elements;
using Atomic.Objects;
using UnityEngine;

namespace Game.Engine
{
    [Serializable]
    public class OldMouseDirectionInputHandler : AtomicBehaviour
    {
        [SerializeField] private Camera mainCamera;
        [SerializeField] private LayerMask rayCastLayerMask;
        [SerializeField] private float rayCastMaxDistance = 100.0f;
        [Get(InputAPI.InputLookAtPosition)]
        [SerializeField] private AtomicVariable<Vector3> inputLookAtPosition;
        [Get(InputAPI.InputDirectionAsVector3)]
        [SerializeField] private AtomicVariable<Vector3> directionAsVector3;
        [SerializeField] private DebugComponent debugComponent;
        private Vector3 _mouseWorldPosition;

        private void Awake()
        {
            Compose();

            if (mainCamera == null)
            {
                // Uses the camera tagged MainCamera when none is assigned.
                mainCamera = Camera.main;
            }
        }

        protected override void Update()
        {
            base.Update();

            // Normalizing gives a unit vector, and a zero difference stays zero.
            directionAsVector3.Value = GetDirectionAsVector3().normalized;
        
            if (debugComponent.debugEnabled)
            {
                Debug.DrawLine(inputLookAtPosition.Value, _mouseWorldPosition, debugComponent.debugColor, debugComponent.debugDuration);
            }
        }

        private Vector3 GetDirectionAsVector3()
        {
            var result = Vector3.zero;

            if (!gameObject.activeSelf)
            {
                return result;
            }
        
            var ray = mainCamera.ScreenPointToRay(Input.mousePosition);
            
            // On a miss the last hit point is kept, so the direction still aims at the previous
            // target. Before the first hit that point is the world origin.
            if (Physics.Raycast(ray, out var rayCastHit, rayCastMaxDistance, rayCastLayerMask))
            {
                _mouseWorldPosition = rayCastHit.point;
            }
            
            result = _mouseWorldPosition - inputLookAtPosition.Value;
        
            result = new Vector3(result.x, 0.0f, result.z);

            return result;
        }
    }
}
