/*
 * Public handlers that open a URL, hide and lock or show and unlock the cursor, pause or resume by
 * setting the time scale, and quit the player or editor play mode.
 */
namespace Game.UI
{
    using UnityEngine;
    using Engine;
    using EventArgs = System.EventArgs;

    public class MainMenuHandler : MonoBehaviour
    {
        /// <summary>
        /// The argument goes straight to Application.OpenURL, so it must be a complete URL.
        /// </summary>
        public void MainMenuOpenUrl(string keyMenu)
        {
            Application.OpenURL(keyMenu);
        }

        public void MainMenuCursorHideHandler()
        {
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;  
        }

        public void MainMenuCursorShowHandler()
        {
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }

        public void MainMenuTimeScalePauseHandler()
        {
            // A time scale of zero stops scaled time and FixedUpdate calls, while unscaled time
            // keeps running.
            Time.timeScale = 0f;
        }

        public void MainMenuTimeScalePlayHandler()
        {
            Time.timeScale = 1f;
        }
        
        public void MainMenuQuitHandler()
        {
            ApplicationHelper.QuitBuildAndEditor();
        }
    }
}
