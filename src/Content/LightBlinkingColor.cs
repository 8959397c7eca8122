/*
 * Recolors a light with a random color from the array every interval seconds.
 */
using System;
using Game.Content.Scripts;
using UnityEngine;

namespace Game.Content
{
    public class LightBlinkingColor : MonoBehaviour
    {
        [SerializeField]
        private float interval = 0.05f;

        [SerializeField]
        private Light lightRef;
        
        [SerializeField]
        private Color[] colors;

        private float _timer;

        private void Update()
        {
            _timer -= Time.deltaTime;
            // The timer starts at zero, so the first Update already picks a color.
            if (_timer < 0)
            {
                _timer = interval;
                // Integer Range excludes its upper bound, giving indices 0 to Length-1.
                lightRef.color = colors[UnityEngine.Random.Range(0, colors.Length)];
            }
        }
    }
}
