/*
 * Drives one client character between the first and last waypoints. After a random delay the
 * character walks to the last waypoint, where a random order is created. A walk back to the first
 * waypoint restarts the delay, so the cycle repeats. The coroutines only write direction values
 * each frame and never set the position themselves.
 */
using System;
using System.Collections;
using Game.Engine;
using UnityEngine;

namespace Game.Content.Scripts.Client
{
    [DisallowMultipleComponent]
    public sealed class ClientController : MonoBehaviour
    {
        [SerializeField]
        private Character characterPrefab;

        [SerializeField]
        private WayPoints wayPoints;
        
        [SerializeField]
        private OrderSpawnerComponent orderSpawnerComponent;
        
        [SerializeField]
        private float minTimeActivate = 1.0f;

        [SerializeField]
        private float maxTimeActivate = 15.0f;

        private Character characterInstance;
        private Transform firstWayPoint;
        private Transform lastWayPoint;

        private void Awake()
        {
            // With fewer than two entries, the first and last waypoints could not differ, so Awake
            // refuses to start.
            if (wayPoints.transforms.Length < 2)
            {
                throw new Exception("Required minimum 2 way points");
            }
            firstWayPoint = wayPoints.transforms[0];
            lastWayPoint = wayPoints.transforms[wayPoints.transforms.Length-1];
            StartCoroutine(RangeTimeFirstActivate()); 
        }
        
        private IEnumerator RangeTimeFirstActivate()
        {
            // Uses the float Range, so with the defaults the wait is any time from 1 to 15
            // seconds.
            yield return new WaitForSeconds(UnityEngine.Random.Range(minTimeActivate, maxTimeActivate));
            ClientActivate();
        }

        /// <summary>
        /// Spawns only when no instance exists, so later calls reuse the same character and ignore
        /// the spawn point.
        /// </summary>
        private void TryCharacterInstantiate(Transform spawnPoint)
        {
            if (characterInstance != null)
            {
                return;
            }
            characterInstance = Instantiate(characterPrefab, spawnPoint.position, spawnPoint.rotation);
        }

        public void ClientActivate()
        {
            TryCharacterInstantiate(firstWayPoint);
            StartCoroutine(MoveToTarget(lastWayPoint, MoveDirection.MoveToOrderTable));
        }

        public void ClientMoveBack()
        {
            TryCharacterInstantiate(lastWayPoint);
            StartCoroutine(MoveToTarget(firstWayPoint, MoveDirection.MoveToBack));
        }

        private enum MoveDirection
        {
            MoveToOrderTable,
            MoveToBack
        }
        
        private IEnumerator MoveToTarget(Transform target, MoveDirection moveDirection)
        {
            // Computed once before the loop, so a character already within 0.1 units skips the
            // loop entirely.
            var dir = target.position - characterInstance.core.MoveRotateTransform.TransformComponent.Transform.position;
            
            // Re-aims every frame until the character is within 0.1 units. The rotation direction
            // copies the move direction, so the character faces where it walks.
            while (dir.magnitude > 0.1f)
            {
                dir = target.position - characterInstance.core.MoveRotateTransform.TransformComponent.Transform.position;
                
                characterInstance.core.MoveRotateTransform.MoveComponent.MoveDirection.Value = dir.normalized;
                characterInstance.core.MoveRotateTransform.RotationComponent.RotationDirection.Value = characterInstance.core.MoveRotateTransform.MoveComponent.MoveDirection.Value;
                
                yield return null;
            }

            characterInstance.core.MoveRotateTransform.MoveComponent.MoveDirection.Value = Vector3.zero;

            if (moveDirection == MoveDirection.MoveToOrderTable)
            {
                // Uses Unity's null check, so a missing or destroyed spawner just skips order
                // creation.
                if (orderSpawnerComponent)
                    orderSpawnerComponent.CreateRandomOrder();
            }
            else
            {
                // Only the walk back schedules the next activation; after the walk to the table,
                // the cycle waits for ClientMoveBack.
                StartCoroutine(RangeTimeFirstActivate()); 
            }
        }
    }
}
