// A small replacement of the Atomic framework, written from this project's calls and not the
// framework itself: a behaviour that hands out its [Get] values by key, and the logic interfaces.
using System.Collections.Generic;
using System.Reflection;
using Atomic.Objects;
using UnityEngine;

namespace Atomic.Behaviours
{
    public interface ILogic
    {
    }

    public interface IUpdate : ILogic
    {
        void OnUpdate(float deltaTime);
    }

    public interface IFixedUpdate : ILogic
    {
        void OnFixedUpdate(float deltaTime);
    }

    public class AtomicBehaviour : MonoBehaviour
    {
        private readonly Dictionary<string, object> _values = new();

        /// <summary>
        /// Gathers the [Get] fields of this behaviour and of its [Section] fields, recursively.
        /// </summary>
        public virtual void Compose()
        {
            _values.Clear();
            Gather(this);
        }

        /// <summary>
        /// The value under the key, or default when there is none of that type.
        /// </summary>
        public T Get<T>(string key) => _values.TryGetValue(key, out var value) && value is T result ? result : default;

        /// <summary>
        /// Subclasses drive their own sections from here.
        /// </summary>
        protected virtual void Update()
        {
        }

        protected virtual void FixedUpdate()
        {
        }

        private void Gather(object source)
        {
            for (var type = source.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var get = field.GetCustomAttribute<GetAttribute>();
                    if (get != null && (get.Override || !_values.ContainsKey(get.Key))) _values[get.Key] = field.GetValue(source);
                    if (field.IsDefined(typeof(SectionAttribute)) && field.GetValue(source) is { } section) Gather(section);
                }
            }
        }
    }
}
