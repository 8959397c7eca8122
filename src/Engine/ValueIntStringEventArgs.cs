/*
 * Event arguments that carry an integer and a string together.
 */
using System;

namespace Game.Engine
{
    public class ValueIntStringEventArgs : EventArgs
    {
        public int ValueInt;
        public string ValueString;
    }
}
