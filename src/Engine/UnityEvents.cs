/*
 * Concrete serializable UnityEvent types, so that events with these argument types can be wired up
 * in the Inspector.
 */
using System;
using UnityEngine.Events;

namespace Game.Engine
{
    [Serializable] public class EmptyUnityEvent : UnityEvent<EventArgs> {}
    [Serializable] public class FloatUnityEvent : UnityEvent<float> {}
    [Serializable] public class IntUnityEvent : UnityEvent<int> {}
    [Serializable] public class StringUnityEvent : UnityEvent<string> {}
}
