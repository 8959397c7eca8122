/*
 * One menu entry that reports clicks and pointer-enter events together with its stored index, so
 * the owning menu can map them back to its data. SetSelected swaps between the normal and selected
 * images by toggling their GameObjects.
 */
namespace Game.UI
{
    using System;
    using EventArgs = System.EventArgs;
    using UnityEngine.EventSystems;
    using UnityEngine;
    using UnityEngine.UI;
    using TMPro;
    using Engine;

    public sealed class MenuItem : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler
    {
        public event EventHandler<ValueIntEventArgs> MenuItemPointerClickHandler;
        public event EventHandler<ValueIntEventArgs> MenuItemPointerEnterHandler;
        
        public Image itemImage;
        public Image selectedItemImage;
        public TextMeshProUGUI titleText;

        /// <summary>
        /// Stays 0 until SetMenuIndex is called, so an unset item reports itself as the first
        /// entry.
        /// </summary>
        private int _menuIndex;
        
        public void SetMenuIndex(int value)
        {
            _menuIndex = value;
        }

        public void SetSelected(bool value)
        {
            // Exactly one of the two images is active after each call.
            itemImage.gameObject.SetActive(!value);
            selectedItemImage.gameObject.SetActive(value);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            MenuItemPointerClickHandler?.Invoke(this, new ValueIntEventArgs { ValueInt = _menuIndex });
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            MenuItemPointerEnterHandler?.Invoke(this, new ValueIntEventArgs { ValueInt = _menuIndex });
        }
    }
}
