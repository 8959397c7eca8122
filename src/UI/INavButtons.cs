namespace Game.UI
{
    /// <summary>
    /// Shows a navigation button, found by key, as pressed or not.
    /// </summary>
    public interface INavButtons
    {
        void SetPressed(string key, bool isPressed);
    }
}
