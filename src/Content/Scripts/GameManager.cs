/*
 * Scene-wide singleton that holds a core part and a sound part. Awake registers it and composes
 * both parts, and Update forwards the frame time to core after the base update. Dispose releases
 * both parts.
 */
using System;
using Atomic.Behaviours;
using Atomic.Objects;
using UnityEngine;


namespace Game.Content.Scripts
{
    [DisallowMultipleComponent]
    public sealed class GameManager : AtomicBehaviour, IDisposable
    {
        [Section]
        public GameManagerCore core;
        
        [Section]
        public GameManagerSound sound;

        public static GameManager Instance { get; private set; }
        public GameManagerSound Sound => sound;

        public override void Compose()
        {
            base.Compose();
            core.Compose();
            sound.Compose();
        }

        private void Awake()
        {
            if (Instance != null)
            {
                // The later GameManager wins. Destroy on the old Instance removes that component,
                // not its GameObject, and Instance then points here.
                Destroy(Instance);
            }
            Instance = this;
            
            Compose();
        }

        protected override void Update()
        {
            base.Update();
            core.OnUpdate(Time.deltaTime);
        }

        public void Dispose()
        {
            core.Dispose();
            sound.Dispose();
        }
    }
}
