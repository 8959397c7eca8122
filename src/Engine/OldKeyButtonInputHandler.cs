/*
 * Checks one keyboard key every frame. On the frame the key goes down it raises both a serialized
 * UnityEvent and a C# event, and it lights an optional on-screen button while the key is held.
 * With keyCode set to None and useNoneForAnyKey on, any key counts.
 */
using System;
using Game.UI;
using UnityEngine;

namespace Game.Engine
{
    public class OldKeyButtonInputHandler : MonoBehaviour, IKeyButtonInputHandler
    {
        [SerializeField] private NavButton navButton;
        [SerializeField] private KeyCode keyCode;
        [SerializeField] private bool useNoneForAnyKey = true;
        [SerializeField] private EmptyUnityEvent onKeyDown;
        public event EventHandler<EventArgs> OnKeyDown;

        private void Awake()
        {
            if (navButton != null)
            {
                navButton.gameObject.SetActive(true);
            }
        }

        private void Update()
        {
            // KeyCode.None with the flag set puts both firing and highlighting into any-key mode.
            // With the flag off, None is passed to GetKeyDown as it is.
            if (keyCode == KeyCode.None && useNoneForAnyKey)
            {
                if (Input.anyKeyDown)
                {
                    onKeyDown?.Invoke(EventArgs.Empty);
                    OnKeyDown?.Invoke(this, EventArgs.Empty);
                }
            }
            else if (Input.GetKeyDown(keyCode))
            {
                onKeyDown?.Invoke(EventArgs.Empty);
                OnKeyDown?.Invoke(this, EventArgs.Empty);
            }

            if (navButton)
            {
                if (keyCode == KeyCode.None && useNoneForAnyKey)
                {
                    navButton.selectedButtonImage.gameObject.SetActive(Input.anyKey);
                }
                else
                {
                    navButton.selectedButtonImage.gameObject.SetActive(Input.GetKey(keyCode));
                }
            }
        }

        public bool IsKeyPressed()
        {
            // Returns false while this object is inactive by its own flag. IsKeyPressed ignores
            // any-key mode and always tests keyCode.
            if (!gameObject.activeSelf)
            {
                return false;
            }

            return Input.GetKey(keyCode);
        }
    }
}
