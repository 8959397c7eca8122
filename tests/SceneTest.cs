using System;
using System.Collections.Generic;
using System.IO;
using Game.Content;
using Game.Engine;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test starts on a cleared scene and reads what the engine wrote to standard output.
    /// Objects are built as a scene would: fields set on an inactive object, then activated.
    /// </summary>
    public abstract class SceneTest : IDisposable
    {
        protected const int InteractLayer = 8;

        private readonly TextWriter _console = Console.Out;
        private readonly StringWriter _output = new();

        protected SceneTest()
        {
            EngineHost.Reset();
            Console.SetOut(_output);
        }

        public void Dispose()
        {
            Console.SetOut(_console);
            EngineHost.Reset();
        }

        protected string Output => _output.ToString();

        /// <summary>
        /// A character wired as the scene wires it: core on its own transform, interaction on
        /// InteractLayer, an Animator with its dispatcher on a child. Left inactive when asked.
        /// </summary>
        protected static Character Character(string name = "player", bool activate = true, GameObject parent = null,
            params (string, object)[] fields)
        {
            var go = EngineHost.Create(name, parent?.transform, false);
            var model = EngineHost.Create("model", go.transform);
            var character = EngineHost.Add<Character>(go,
                ("core.moveRotateTransform.transformComponent.transform", go.transform),
                ("core.interactComponent.interactLayerMask", (LayerMask)(1 << InteractLayer)),
                ("anim.animator", model.AddComponent<Animator>()),
                ("anim.dispatcher", model.AddComponent<AnimatorDispatcher>()));
            foreach (var (path, value) in fields) EngineHost.Set(character, path, value);
            go.SetActive(activate);
            return character;
        }

        /// <summary>
        /// An inspector event that writes the entry to the log each time it fires.
        /// </summary>
        protected static EmptyUnityEvent Counted(List<string> log, string entry)
        {
            var unityEvent = new EmptyUnityEvent();
            unityEvent.AddListener(_ => log.Add(entry));
            return unityEvent;
        }

        protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) =>
            Xunit.Assert.True((expected - actual).magnitude <= tolerance, $"expected {expected}, got {actual}");
    }
}
