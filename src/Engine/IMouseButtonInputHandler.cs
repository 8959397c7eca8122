/*
 * Mouse button source: up and down notifications plus a pressed-state query.
 */
using System;

namespace Game.Engine
{
    public interface IMouseButtonInputHandler
    {
        event EventHandler<EventArgs> OnButtonUp;
        event EventHandler<EventArgs> OnButtonDown;
        bool IsButtonPressed();
    }
}
