namespace Game.Engine
{
    using UnityEngine;

    /// <summary>
    /// Closes the running player through Application.Quit, or ends play mode in the editor.
    /// </summary>
    public static class ApplicationHelper
    {
        public static void QuitBuildAndEditor()
        {
#if UNITY_EDITOR
            UnityEditor.EditorApplication.isPlaying = false;
#else
            Application.Quit();
#endif
        }
    }
}
