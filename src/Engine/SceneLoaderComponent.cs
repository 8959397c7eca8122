/*
 * Loads one named scene in the background and reports progress to serialized events.
 * SceneLoaderStartHandler hides and locks the cursor and starts a coroutine. The coroutine holds
 * activation back, reports progress rescaled to 0–1, waits out a minimum load time and then an
 * extra delay after completion. It then raises the finish event and restores the cursor. The scene
 * switches only when activation is allowed, either automatically or through a later
 * SceneLoaderActivateHandler call.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Game.Engine
{
    public class SceneLoaderComponent : MonoBehaviour
    {
        [SerializeField] private string sceneName;
        [SerializeField] private EmptyUnityEvent onStartLoadingScene;
        [SerializeField] private FloatUnityEvent onProgressLoadingScene;
        [SerializeField] private EmptyUnityEvent onFinishLoadingScene;
        [SerializeField, Range(0, 10)] private float loadingMinimumTime = 2.0f;
        [SerializeField, Range(0, 10)] private float loadingWaitAfterComplete = 2.0f;
        [SerializeField] private bool loadingAutoActivate = true;
        private float _loadingTimeCounter;
        private float _loadingProgress;
        private AsyncOperation _asyncOperation;

        public void SceneLoaderStartHandler()
        {
            // Once a load has started it is never restarted, and further calls return at once.
            if (_asyncOperation != null)
            {
                return;
            }

            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            onStartLoadingScene?.Invoke(System.EventArgs.Empty);
            StartCoroutine(AsyncSceneLoaderStartHandler());
        }

        private float GetDeltaTime()
        {
            return Time.deltaTime;
        }

        public void SceneLoaderActivateHandler()
        {
            // Does nothing before the coroutine has created the load operation.
            if (_asyncOperation != null)
            {
                _asyncOperation.allowSceneActivation = true;
            }
        }

        private IEnumerator AsyncSceneLoaderStartHandler()
        {
            _loadingTimeCounter = 0.0f;
            _asyncOperation = SceneManager.LoadSceneAsync(sceneName);
            _asyncOperation.allowSceneActivation = false;

            // With activation held back, Unity stops load progress at 0.9, so the loop waits for
            // that point instead of 1.
            while (_asyncOperation.progress < 0.9f)
            {
                _loadingTimeCounter += GetDeltaTime();
                // Dividing by 0.9 maps loading onto 0–1. For example, a raw 0.45 is reported as
                // 0.5.
                _loadingProgress = Mathf.Clamp01(_asyncOperation.progress / 0.9f);
                onProgressLoadingScene?.Invoke(_loadingProgress);
                yield return true;
            }

            if (loadingMinimumTime > 0.0f)
            {
                // The counter carries on from the loading loop. A load that took 1.5 s with a 2 s
                // minimum waits about 0.5 s more.
                while (_loadingTimeCounter < loadingMinimumTime)
                {
                    _loadingTimeCounter += GetDeltaTime();
                    yield return true;
                }
            }

            _loadingProgress = 1.0f;
            onProgressLoadingScene?.Invoke(_loadingProgress);

            if (loadingWaitAfterComplete > 0.0f) // Если время ожидания перед активацией сцены больше 0
            {
                // The counter is reset so this delay is measured on its own and not added to the
                // loading time.
                _loadingTimeCounter = 0.0f;
                while (_loadingTimeCounter < loadingWaitAfterComplete)
                {
                    _loadingTimeCounter += GetDeltaTime();
                    yield return true;
                }
            }

            onFinishLoadingScene?.Invoke(System.EventArgs.Empty);

            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;

            if (loadingAutoActivate)
            {
                SceneLoaderActivateHandler();
            }
        }
    }
}
