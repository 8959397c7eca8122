// A plain stand-in for the Unity engine, not Unity itself: loading a scene only names the active
// scene; no scene file is read.
namespace UnityEngine
{
    /// <summary>
    /// Progress rises a tenth per frame and stops at 0.9 while activation is held; once allowed,
    /// the load completes and its scene becomes the active one.
    /// </summary>
    public class AsyncOperation
    {
        private readonly string _sceneName;
        private int _steps;

        internal AsyncOperation(string sceneName)
        {
            _sceneName = sceneName;
        }

        public float progress { get; private set; }
        public bool allowSceneActivation { get; set; } = true;

        internal void Advance()
        {
            if (_steps < 9)
            {
                progress = ++_steps / 10f;
            }
            else if (allowSceneActivation)
            {
                progress = 1f;
                SceneManagement.SceneManager.activeSceneName = _sceneName;
                EngineHost.operations.Remove(this);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string activeSceneName = "";

        public static Scene GetActiveScene() => new() { name = activeSceneName };

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation(sceneName);
            EngineHost.operations.Add(operation);
            return operation;
        }
    }
}
