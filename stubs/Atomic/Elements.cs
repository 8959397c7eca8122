// A small replacement of the Atomic framework, written from this project's calls and not the
// framework itself: values, variables, functions, events and expressions.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Atomic.Elements
{
    public interface IAtomicValue<T>
    {
        T Value { get; }
    }

    public interface IAtomicVariable<T> : IAtomicValue<T>
    {
        new T Value { get; set; }
    }

    public interface IAtomicFunction<T> : IAtomicValue<T>
    {
        T Invoke();
    }

    public interface IAtomicFunction<T, R>
    {
        R Invoke(T args);
    }

    public interface IAtomicEvent<T>
    {
        void Invoke(T value);
    }

    /// <summary>
    /// A value kept in a serialized field.
    /// </summary>
    [Serializable]
    public class AtomicVariable<T> : IAtomicVariable<T>, IDisposable
    {
        [SerializeField] private T value;

        public AtomicVariable()
        {
        }

        public AtomicVariable(T value)
        {
            this.value = value;
        }

        public T Value
        {
            get => value;
            set => this.value = value;
        }

        /// <summary>
        /// Holds no subscriptions, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Reads its value from the function given to Compose on every call.
    /// </summary>
    [Serializable]
    public class AtomicFunction<T> : IAtomicFunction<T>
    {
        private Func<T> _function;

        public T Value => Invoke();

        public void Compose(Func<T> function) => _function = function;

        public T Invoke() => _function();
    }

    [Serializable]
    public class AtomicEvent<T> : IAtomicEvent<T>, IDisposable
    {
        private Action<T> _action;

        public void Subscribe(Action<T> action) => _action += action;

        public void Invoke(T value) => _action?.Invoke(value);

        /// <summary>
        /// Drops every subscriber.
        /// </summary>
        public void Dispose() => _action = null;
    }

    /// <summary>
    /// Combines its members' values; the subclass says how.
    /// </summary>
    [Serializable]
    public abstract class AtomicExpression<T> : IAtomicFunction<T>
    {
        private readonly List<IAtomicValue<T>> _members = new();

        public T Value => Invoke();

        public void Add(IAtomicValue<T> member) => _members.Add(member);

        public T Invoke() => Invoke(_members);

        protected abstract T Invoke(IReadOnlyList<IAtomicValue<T>> members);
    }

    /// <summary>
    /// Combines its members' results for one argument; the subclass says how.
    /// </summary>
    [Serializable]
    public abstract class AtomicExpression<T, R> : IAtomicFunction<T, R>
    {
        private readonly List<IAtomicFunction<T, R>> _members = new();

        public void Add(IAtomicFunction<T, R> member) => _members.Add(member);

        public R Invoke(T args) => Invoke(_members, args);

        protected abstract R Invoke(IReadOnlyList<IAtomicFunction<T, R>> members, T args);
    }

    public static class AtomicElementsExtensions
    {
        public static void Let<T>(this T it, Action<T> action) => action(it);

        /// <summary>
        /// A variable that reads and writes a member of any object through the two functions.
        /// </summary>
        public static IAtomicVariable<R> AsProperty<T, R>(this T it, Func<T, R> getter, Action<T, R> setter) =>
            new AtomicProperty<T, R>(it, getter, setter);

        private sealed class AtomicProperty<T, R> : IAtomicVariable<R>
        {
            private readonly T _target;
            private readonly Func<T, R> _getter;
            private readonly Action<T, R> _setter;

            public AtomicProperty(T target, Func<T, R> getter, Action<T, R> setter)
            {
                _target = target;
                _getter = getter;
                _setter = setter;
            }

            public R Value
            {
                get => _getter(_target);
                set => _setter(_target, value);
            }
        }
    }
}

namespace Atomic.Extensions
{
    using Atomic.Behaviours;
    using Atomic.Elements;

    public static class AtomicExtensions
    {
        /// <summary>
        /// The variable under the key, or null when the behaviour has none of that type.
        /// </summary>
        public static IAtomicVariable<T> GetVariable<T>(this AtomicBehaviour behaviour, string key) =>
            behaviour.Get<IAtomicVariable<T>>(key);
    }
}
