// A plain stand-in for the Unity engine, not Unity itself: time, input set by the host, cursor,
// application and debug. What would leave the engine is written as one line to standard output.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float time => (float)EngineHost.time;
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        LeftShift = 304,
        LeftControl = 306,
        Mouse0 = 323, Mouse1, Mouse2,
    }

    /// <summary>
    /// The host says what is held; each frame derives what went down and up since the last one.
    /// </summary>
    public static class Input
    {
        private static HashSet<KeyCode> _held = new(), _previous = new(), _down = new(), _up = new();

        public static Vector3 mousePosition { get; internal set; }
        public static bool anyKey => _held.Count > 0;
        public static bool anyKeyDown => _down.Count > 0;

        public static bool GetKey(KeyCode key) => _held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => _down.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => _up.Contains(KeyCode.Mouse0 + button);

        internal static void Hold(params KeyCode[] keys) => _held = new HashSet<KeyCode>(keys.Where(key => key != KeyCode.None));

        internal static void NextFrame()
        {
            _down = new HashSet<KeyCode>(_held.Except(_previous));
            _up = new HashSet<KeyCode>(_previous.Except(_held));
            _previous = new HashSet<KeyCode>(_held);
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked,
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    public static class Application
    {
        public static bool isEditor { get; internal set; }

        public static void OpenURL(string url) => Console.WriteLine($"Application.OpenURL {url}");

        /// <summary>
        /// Unlike Quit in a Unity player build, nothing stops here: only the line is written and
        /// the program goes on running.
        /// </summary>
        public static void Quit() => Console.WriteLine("Application.Quit");
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.WriteLine($"Debug.LogError {message}");

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) =>
            Console.WriteLine(FormattableString.Invariant($"Debug.DrawRay {start} {dir} {color} {duration}"));

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) =>
            Console.WriteLine(FormattableString.Invariant($"Debug.DrawLine {start} {end} {color} {duration}"));
    }
}
