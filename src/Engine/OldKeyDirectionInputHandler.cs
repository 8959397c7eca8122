/*
 * Turns four configurable keys into a direction every frame. The direction is published as a
 * Vector2 and as a Vector3 on the XZ plane through the Atomic variables marked with Get. When a
 * NavButtons is assigned, the matching on-screen arrows are highlighted. Compose runs in Awake.
 */
using System;
using Atomic.Behaviours;
using Atomic.Elements;
using Atomic.Objects;
using Game.UI;
using UnityEngine;

namespace Game.Engine
{
    [Serializable]
    public class OldKeyDirectionInputHandler : AtomicBehaviour
    {
        [SerializeField] private NavButtons navButtons;
        [Get(InputAPI.InputDirectionAsVector2)]
        [SerializeField] private AtomicVariable<Vector2> directionAsVector2;
        [Get(InputAPI.InputDirectionAsVector3)]
        [SerializeField] private AtomicVariable<Vector3> directionAsVector3;
        [SerializeField] private KeyCode keyCodeUp = KeyCode.W;
        [SerializeField] private KeyCode keyCodeDown = KeyCode.S;
        [SerializeField] private KeyCode keyCodeLeft = KeyCode.A;
        [SerializeField] private KeyCode keyCodeRight = KeyCode.D;

        private void Awake()
        {
            Compose();

            if (navButtons != null)
            {
                navButtons.gameObject.SetActive(true);
            }
        }

        protected override void Update()
        {
            base.Update();

            directionAsVector2.Value = GetDirectionAsVector2();
            // Screen up/down maps to world Z and Y stays at zero, so holding W gives (0, 0, 1).
            directionAsVector3.Value = new Vector3(directionAsVector2.Value.x, 0.0f, directionAsVector2.Value.y);

            if (navButtons)
            {
                navButtons.SetPressed("up", directionAsVector2.Value.y > 0.0f);
                navButtons.SetPressed("down", directionAsVector2.Value.y < 0.0f);
                navButtons.SetPressed("left", directionAsVector2.Value.x < 0.0f);
                navButtons.SetPressed("right", directionAsVector2.Value.x > 0.0f);
            }
        }

        private Vector2 GetDirectionAsVector2()
        {
            var result = Vector2.zero;

            // Returns zero while the object is inactive by its own flag, which also leaves every
            // arrow unpressed.
            if (!gameObject.activeSelf)
            {
                return result;
            }

            // Left wins over right and up wins over down when both are held. A diagonal such as
            // W+D gives (1, 1), which is not normalized, so its length is about 1.41.
            if (Input.GetKey(keyCodeLeft))
            {
                result.x = -1.0f;
            }
            else if (Input.GetKey(keyCodeRight))
            {
                result.x = 1.0f;
            }

            if (Input.GetKey(keyCodeUp))
            {
                result.y = 1.0f;
            }
            else if (Input.GetKey(keyCodeDown))
            {
                result.y = -1.0f;
            }

            return result;
        }
    }
}
