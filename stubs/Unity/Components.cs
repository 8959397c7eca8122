// A plain stand-in for the Unity engine, not Unity itself: camera, light, animator and audio,
// with no rendering, no animation clips and no audio device.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public int pixelWidth => 1920;
        public int pixelHeight => 1080;

        /// <summary>
        /// The first enabled camera of an active object tagged MainCamera.
        /// </summary>
        public static Camera main => EngineHost.FindAll<Camera>().FirstOrDefault(camera => camera.isEnabled && camera.tag == "MainCamera");

        /// <summary>
        /// A perspective ray from the camera through a pixel (origin bottom left).
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            var tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            var x = (position.x / pixelWidth * 2f - 1f) * tan * pixelWidth / pixelHeight;
            var y = (position.y / pixelHeight * 2f - 1f) * tan;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public struct AnimatorStateInfo
    {
    }

    /// <summary>
    /// Keeps its parameters by name hash so that they can be read back; it plays no clips, so a
    /// trigger stays set until reset.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<int, bool> _parameters = new();

        /// <summary>
        /// A stable hash of the name (FNV-1a).
        /// </summary>
        public static int StringToHash(string name)
        {
            var hash = 2166136261u;
            foreach (var c in name) hash = (hash ^ c) * 16777619u;
            return (int)hash;
        }

        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
        public void SetBool(int id, bool value) => _parameters[id] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => _parameters.TryGetValue(id, out var value) && value;
        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        public void SetTrigger(int id) => _parameters[id] = true;
        public void ResetTrigger(int id) => _parameters[id] = false;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Writes the sound as one output line instead of playing it.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) =>
            Console.WriteLine(FormattableString.Invariant($"AudioSource.PlayClipAtPoint {clip.name} {position} {volume}"));
    }
}
