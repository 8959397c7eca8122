/*
 * Holds references to a navigation button's normal image, selected image and label text.
 */
namespace Game.UI
{
    using UnityEngine;
    using UnityEngine.UI;
    using TMPro;
    
    public class NavButton : MonoBehaviour
    {
        public Image buttonImage;
        public Image selectedButtonImage;
        public TextMeshProUGUI buttonText;
    }
}
