/*
 * Drives a UI progress bar from a value from 0 to 1. Setting ProgressVolume updates the fill and
 * shows the bar only while the value is strictly between 0 and 1. For example, 0.5 shows a
 * half-filled bar, while exactly 0 or 1 hides it.
 */
using Game.UI;
using UnityEngine;

namespace Game.Engine
{
    public class ProgressBarComponent : MonoBehaviour
    {
        [SerializeField] private ProgressBar progressBar;
        [SerializeField] private Color backgroundColor = Color.gray;
        [SerializeField] private Color progressColor = Color.red;
        private float _progressVolume;

        public float ProgressVolume
        {
            get => _progressVolume;
            set => SetProgressVolume(value);
        }

        private void SetProgressVolume(float value)
        {
            _progressVolume = value;
            var progressBarVisible = _progressVolume > 0.0f && _progressVolume < 1.0f;
            progressBar.gameObject.SetActive(progressBarVisible);
            progressBar.progressImage.fillAmount = _progressVolume;
        }

        private void Awake()
        {
            // The configured colors are applied once, and the bar starts hidden until a value in
            // range is set.
            progressBar.backgroundImage.color = backgroundColor;
            progressBar.progressImage.color = progressColor;
            progressBar.gameObject.SetActive(false);
        }
    }
}
