/*
 * Plays a character's footsteps. Compose builds a CharacterStepSoundMechanic from the core,
 * GameManager.Instance as it is at that moment and footstepTimerMax (0.3 by default), and OnUpdate
 * forwards each frame's time to it.
 */
using System;
using Atomic.Behaviours;
using Atomic.Elements;
using Game.Content.Mechanics.View;
using Game.Content.Scripts;
using UnityEngine;

namespace Game.Content
{
    /// <summary>
    /// Sounds of a character; footsteps play through the GameManager present at Compose.
    /// </summary>
    [Serializable]
    public sealed class CharacterView : IDisposable, IUpdate, ILogic
    {
        [SerializeField]
        private AtomicVariable<float> footstepTimerMax = new(0.3f);

        private CharacterStepSoundMechanic _characterStepSoundMechanic;

        public void Compose(CharacterCore core)
        {
            _characterStepSoundMechanic = new CharacterStepSoundMechanic(core, GameManager.Instance, footstepTimerMax);
        }

        public void OnUpdate(float deltaTime)
        {
            // The mechanic is null until Compose runs, so OnUpdate must not come first.
            _characterStepSoundMechanic.OnUpdate(deltaTime);
        }

        public void Dispose()
        {
            footstepTimerMax.Dispose();
        }
    }
}
