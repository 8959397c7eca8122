/*
 * Holds the background and progress Image references for a progress bar.
 */
namespace Game.UI
{
    using UnityEngine;
    using UnityEngine.UI;

    public class ProgressBar : MonoBehaviour
    {
        public Image backgroundImage;
        public Image progressImage;
    }
}
