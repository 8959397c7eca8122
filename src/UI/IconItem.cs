/*
 * Holds the Image component of an icon entry in the UI.
 */
namespace Game.UI
{
    using UnityEngine;
    using UnityEngine.UI;

    public class IconItem : MonoBehaviour
    {
        public Image image;
    }
}
