/*
 * Plays footstep sounds at the character's position while it moves. A countdown refills from
 * footstepTimerMax each time it runs out. With no GameManager, updates do nothing.
 */
using System;
using Atomic.Behaviours;
using Atomic.Elements;
using UnityEngine;
using Game.Content.Scripts;

namespace Game.Content.Mechanics.View
{
    [Serializable]
    public sealed class CharacterStepSoundMechanic : IUpdate
    {
        private CharacterCore core;
        private GameManager gameManager;
        private IAtomicValue<float> footstepTimerMax;
        
        private float footstepTimer;

        public CharacterStepSoundMechanic(CharacterCore core, GameManager gameManager, IAtomicValue<float> footstepTimerMax)
        {
            this.core = core;
            this.gameManager = gameManager;
            this.footstepTimerMax = footstepTimerMax;
        }

        public void OnUpdate(float deltaTime)
        {
            if (this.gameManager == null)
            {
                return;
            }
            
            footstepTimer -= Time.deltaTime;
            // The timer refills even when the character stands still. With a max of 0.4, steps
            // sound at most every 0.4 seconds, and starting to walk can wait up to that long
            // before the first step.
            if (footstepTimer <= 0f)
            {
                footstepTimer = footstepTimerMax.Value;
                if (core.MoveRotateTransform.MoveComponent.IsMoving.Value)
                {
                    gameManager.sound.PlaySoundFootsteps(core.MoveRotateTransform.TransformComponent.Transform.position);    
                }
            }
        }
    }
}
