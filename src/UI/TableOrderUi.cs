/*
 * Holds the text element that shows a table's order number.
 */
namespace Game.UI
{
    using UnityEngine;
    using TMPro;
    
    public class TableOrderUi : MonoBehaviour
    {
        public TextMeshProUGUI orderNumberText;
    }
}
