namespace Game.UI
{
    using UnityEngine;

    /// <summary>
    /// A row of icons; each added sprite gets its own IconItem under this object.
    /// </summary>
    public class IconList : MonoBehaviour
    {
        [SerializeField] private IconItem prefabIconItem;

        public void AddSprite(Sprite sprite)
        {
            var item = Instantiate(prefabIconItem, transform);
            item.image.sprite = sprite;
        }
    }
}
