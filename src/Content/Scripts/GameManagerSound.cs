using System;
using UnityEngine;

namespace Game.Content.Scripts
{
    /// <summary>
    /// The game's sounds; a footstep is a random clip of footstepClips played where it happens.
    /// </summary>
    [Serializable]
    public sealed class GameManagerSound : IDisposable
    {
        [SerializeField]
        private AudioClip[] footstepClips;

        [SerializeField]
        private float footstepVolume = 1.0f;

        public void Compose()
        {
        }

        public void PlaySoundFootsteps(Vector3 position)
        {
            var clip = footstepClips[UnityEngine.Random.Range(0, footstepClips.Length)];
            AudioSource.PlayClipAtPoint(clip, position, footstepVolume);
        }

        public void Dispose()
        {
        }
    }
}
