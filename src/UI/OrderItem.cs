/*
 * Holds an order's number text, the icon list prefab and the instance created from it.
 */
namespace Game.UI
{
    using UnityEngine;
    using TMPro;

    public class OrderItem : MonoBehaviour
    {
        public TextMeshProUGUI orderNumberText;
        public IconList prefabIconList;
        [HideInInspector] public IconList instanceOfPrefabIconList;
    }
}
