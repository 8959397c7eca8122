/*
 * Event arguments that carry one integer value to handlers.
 */
using System;

namespace Game.Engine
{
    public class ValueIntEventArgs : EventArgs
    {
        public int ValueInt;
    }
}
