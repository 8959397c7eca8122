/*
 * Name constants that equal their own identifiers, plus delegate types for animator event and
 * state callbacks.
 */
using UnityEngine;

namespace Game.Engine
{
    public static class AnimatorAPI
    {
        public const string Animator = nameof(Animator);
        public const string Dispatcher = nameof(Dispatcher);
    }

    public delegate void AnimatorEventDelegate(string animEvent);
    
    public delegate void AnimatorStateDelegate(string stateId, AnimatorStateInfo stateInfo, int layerIndex);
}
