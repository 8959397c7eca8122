/*
 * Key input source: a key-down notification plus a pressed-state query.
 */
using System;

namespace Game.Engine
{
    public interface IKeyButtonInputHandler
    {
        event EventHandler<EventArgs> OnKeyDown;
        bool IsKeyPressed();
    }
}
