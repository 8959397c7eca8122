/*
 * Event arguments that carry one string value to handlers.
 */
using System;

namespace Game.Engine
{
    public class ValueStringEventArgs : EventArgs
    {
        public string ValueString;
    }
}
