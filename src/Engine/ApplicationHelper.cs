namespace Game.Engine
{
    using UnityEngine;

    /// <summary>
    /// Closes the running player through Application.Quit.
    /// </summary>
    public static class ApplicationHelper
    {
        public static void QuitBuildAndEditor()
        {
            Application.Quit();
        }
    }
}
