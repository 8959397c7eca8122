/*
 * Builds a character from three sections and drives them. Compose gives the core this character,
 * then gives the core to view and anim, so the core must be composed first. Awake calls Compose.
 * Update passes the frame delta to core, then view. FixedUpdate passes the fixed delta to core,
 * then anim. Dispose calls view, core and anim in that order, and the two interact handlers pass
 * straight to the core.
 */
using System;
using Atomic.Behaviours;
using Atomic.Objects;
using Game.Engine;
using UnityEngine;

namespace Game.Content
{
    [DisallowMultipleComponent]
    [Is(ObjectType.Character)]
    public sealed class Character : AtomicBehaviour, IDisposable
    {
        [Section] public CharacterCore core;
        [Section] public CharacterView view;
        [Section] public CharacterAnim anim;
        
        public override void Compose()
        {
            base.Compose();
            
            core.Compose(this);
            view.Compose(core);
            anim.Compose(core);
        }

        private void Awake()
        {
            Compose();
        }

        protected override void Update()
        {
            base.Update();

            var deltaTime = Time.deltaTime;
            core.OnUpdate(deltaTime);
            view.OnUpdate(deltaTime);
        }

        protected override void FixedUpdate()
        {
            base.FixedUpdate();

            var deltaTime = Time.fixedDeltaTime;
            core.OnFixedUpdate(deltaTime);
            anim.OnFixedUpdate(deltaTime);
        }

        public void Dispose()
        {
            view.Dispose();
            core.Dispose();
            anim.Dispose();
        }

        public void InteractPrimaryHandler()
        {
            core.InteractPrimaryHandler();
        }

        public void InteractSecondaryHandler()
        {
            core.InteractSecondaryHandler();
        }
    }
}
