/*
 * Checks one mouse button every frame and raises both a serialized UnityEvent and a C# event when
 * it goes down or up. IsButtonPressed gives the held state to callers that poll.
 */
using System;
using UnityEngine;

namespace Game.Engine
{
    public class OldMouseButtonInputHandler : MonoBehaviour, IMouseButtonInputHandler
    {
        private enum MouseButtonEnum
        {
            PrimaryButton = 0,
            SecondaryButton = 1,
            MiddleButton = 2,
        }
        
        [SerializeField] private MouseButtonEnum button;
        [SerializeField] private EmptyUnityEvent onButtonUp;
        [SerializeField] private EmptyUnityEvent onButtonDown;
        public event EventHandler<EventArgs> OnButtonUp;
        public event EventHandler<EventArgs> OnButtonDown;

        private void Update()
        {
            if (Input.GetMouseButtonDown(GetMouseButtonId()))
            {
                onButtonDown?.Invoke(EventArgs.Empty);
                OnButtonDown?.Invoke(this, EventArgs.Empty);
                // Because of this return, a press and release within the same frame reports only
                // the down.
                return;
            }

            if (Input.GetMouseButtonUp(GetMouseButtonId()))
            {
                onButtonUp?.Invoke(EventArgs.Empty);
                OnButtonUp?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool IsButtonPressed()
        {
            // Returns false while this object is inactive by its own flag.
            if (!gameObject.activeSelf)
            {
                return false;
            }

            return Input.GetMouseButton(GetMouseButtonId());
        }

        /// <summary>
        /// Maps the enum to Unity's mouse button index: 0 primary, 1 secondary, 2 middle. Any other
        /// value falls back to 0.
        /// </summary>
        private int GetMouseButtonId()
        {
            if (button == MouseButtonEnum.PrimaryButton)
            {
                return 0;
            }

            if (button == MouseButtonEnum.SecondaryButton)
            {
                return 1;
            }

            if (button == MouseButtonEnum.MiddleButton)
            {
                return 2;
            }

            return 0;
        }
    }
}
