using UnityEngine;

namespace Game.Engine
{
    /// <summary>
    /// Sits on the Animator's object; animation events call ReceiveAnimEvent with their name.
    /// </summary>
    [DisallowMultipleComponent]
    public sealed class AnimatorDispatcher : MonoBehaviour
    {
        public event AnimatorEventDelegate OnAnimEvent;

        public void ReceiveAnimEvent(string animEvent)
        {
            OnAnimEvent?.Invoke(animEvent);
        }
    }
}
