/*
 * Builds a menu at Awake by instantiating one MenuItem per configured entry under the container,
 * setting its index, sprites, colors and title, and subscribing to its pointer events. Hovering an
 * item marks it selected and unselects the rest; clicking it invokes that entry's own event and
 * then onClickAsMenuKey with the entry's key. The first item starts selected.
 */
namespace Game.UI
{
    using UnityEngine;
    using EventArgs = System.EventArgs;
    using Engine;

    public sealed class MenuMenu : MonoBehaviour
    {
        /// <summary>
        /// Inspector data for one entry; a missing sprite keeps the prefab's own sprite, while the
        /// colors are applied regardless.
        /// </summary>
        [System.Serializable]
        public struct MenuItemStruct
        {
            public string menuKey;
            public string menuTitle;
            public Sprite item;
            public Sprite selectedItem;
            public EmptyUnityEvent onClick;
        }
        
        [SerializeField] private MenuItems containerMenuItems;
        
        [SerializeField] private MenuItem menuItemPrefab;
        
        [SerializeField] private Color menuTextColor = Color.black;

        [SerializeField] private Color menuItemColor = Color.white;
        
        [SerializeField] private Color menuSelectedItemColor = Color.red;

        [SerializeField] private MenuItemStruct[] menuItemArray;

        public StringUnityEvent onClickAsMenuKey;
        
        private MenuItem[] menuItems;

        private void Awake()
        {
            for (int index = 0; index < menuItemArray.Length; ++index)
            {
                var menuItem = Instantiate(menuItemPrefab, containerMenuItems.transform);
                // The index ties the spawned item back to this entry in menuItemArray for click
                // handling.
                menuItem.SetMenuIndex(index);
                if (menuItemArray[index].item)
                {
                    menuItem.itemImage.sprite = menuItemArray[index].item;
                }
                menuItem.itemImage.color = menuItemColor;
                if (menuItemArray[index].selectedItem)
                {
                    menuItem.selectedItemImage.sprite = menuItemArray[index].selectedItem;
                }
                menuItem.selectedItemImage.color = menuSelectedItemColor;
                
                menuItem.titleText.text = menuItemArray[index].menuTitle;
                menuItem.titleText.color = menuTextColor;
                
                menuItem.MenuItemPointerEnterHandler += ItemOnMenuItemPointerEnterHandler;
                menuItem.MenuItemPointerClickHandler += ItemOnMenuItemPointerClickHandler;
            }
            
            // Reads back the items from the container's active children; SetSelectedMenuIndex
            // indexes this array by position, while hover and click events carry each item's
            // stored index.
            menuItems = containerMenuItems.GetComponentsInChildren<MenuItem>();
            
            if (menuItems.Length != 0)
            {
                SetSelectedMenuIndex(0);
            }
        }
        
        private void ItemOnMenuItemPointerClickHandler(object sender, ValueIntEventArgs e)
        {
            // e.ValueInt is the index set at spawn, so both the entry event and the key refer to
            // the entry that created the item.
            menuItemArray[e.ValueInt].onClick?.Invoke(EventArgs.Empty);
            onClickAsMenuKey?.Invoke(menuItemArray[e.ValueInt].menuKey);
        }

        private void SetSelectedMenuIndex(int menuIndex)
        {
            // Every item is updated, so exactly one shows its selected image for an in-range
            // index, and an out-of-range index unselects all.
            for (int i = 0; i < menuItems.Length; ++i)
            {
                menuItems[i].SetSelected(i == menuIndex);
            }
        }

        private void ItemOnMenuItemPointerEnterHandler(object sender, ValueIntEventArgs e)
        {
            SetSelectedMenuIndex(e.ValueInt);
        }
    }
}
