/*
 * Serializable debug-drawing settings: an on/off flag, a color, and three durations that default
 * to 0.1, 5 and 10.
 */
namespace Game.Engine
{
    using System;
    using UnityEngine;
    
    [Serializable]
    public sealed class DebugComponent
    {
        public bool debugEnabled;
        public Color debugColor = Color.red;
        public float debugDuration = 0.1f;
        public float debugMiddleDuration = 5f;
        public float debugLongDuration = 10f;
    }
}
