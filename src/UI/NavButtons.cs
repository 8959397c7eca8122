/*
 * Indexes the configured buttons by key at Awake, then shows or hides a button's selected image
 * through SetPressed.
 */
namespace Game.UI
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using TMPro;

    public class NavButtons : MonoBehaviour, INavButtons
    {
        [System.Serializable]
        public struct NavButtonStruct
        {
            public string buttonKey;
            public Image buttonImage;
            public Image selectedButtonImage;
            public TextMeshProUGUI buttonText;
        }

        [SerializeField] private NavButtonStruct[] navButtonArray;

        private Dictionary<string, NavButtonStruct> _navButtonStructs = new ();
        
        private void Awake()
        {
            foreach (var navButton in navButtonArray)
            {
                // Dictionary.Add throws on a repeated key, so every buttonKey must be unique.
                _navButtonStructs.Add(navButton.buttonKey, navButton);
            }
        }

        public void SetPressed(string key, bool isPressed)
        {
            // Unknown keys, and calls made before Awake while the dictionary is still empty, are
            // silently ignored.
            if (_navButtonStructs.TryGetValue(key, out var navButtonStruct))
            {
                // Only the selected image is toggled; the normal image stays as it is.
                navButtonStruct.selectedButtonImage.gameObject.SetActive(isPressed);
            }
        }
    }
}
