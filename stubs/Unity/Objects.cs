// A plain stand-in for the Unity engine, not Unity itself: objects, game objects and components,
// only what the game's scripts call. Lifecycle, frames and cloning are done by EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns. A destroyed object is false and compares equal to null.
    /// </summary>
    public class Object
    {
        private string _name = "";
        internal bool destroyed;

        public string name
        {
            get => this is Component component ? component.gameObject.name : _name;
            set
            {
                if (this is Component component) component.gameObject.name = value;
                else _name = value;
            }
        }

        public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && !obj.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aAlive = a, bAlive = b;
            // Any two dead or null objects compare equal here, even two different destroyed ones,
            // unlike Unity, which compares two non-null references by instance ID and so keeps
            // distinct destroyed objects unequal.
            return aAlive || bAlive ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => $"{name} ({GetType().Name})";

        public static T Instantiate<T>(T original, Transform parent) where T : Object =>
            EngineHost.Clone(original, parent, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            EngineHost.Clone(original, null, (position, rotation));

        public static void Destroy(Object obj) => EngineHost.Destroy(obj);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();

        /// <summary>
        /// In this stub a GameObject built with no name is called "GameObject", unlike Unity, whose
        /// parameterless constructor names it "New Game Object".
        /// </summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            EngineHost.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// Activating runs Awake and OnEnable of what becomes active; deactivating runs OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            EngineHost.Sync(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Serialized fields get the serializer's defaults; on an active object Awake runs at once.
        /// </summary>
        public Component AddComponent(Type type)
        {
            var component = AddAsleep(type);
            EngineHost.Sync(this);
            return component;
        }

        /// <summary>
        /// Adds the component with the serializer's defaults and wakes nothing yet.
        /// </summary>
        internal Component AddAsleep(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            Serializer.FillDefaults(component, 0);
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>
        /// Components of active objects only, this one first, then its children depth first.
        /// </summary>
        public T[] GetComponentsInChildren<T>() =>
            EngineHost.Hierarchy(this).Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();

        /// <summary>
        /// Calls the named method, whatever its access, on every script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                EngineHost.Send(behaviour, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        internal bool awoken;
        internal bool enableCalled;
        internal bool started;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                isEnabled = value;
                EngineHost.Sync(gameObject);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine at once up to its first yield; the frames resume it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);

        public void StopCoroutine(Coroutine routine) => EngineHost.coroutines.Remove(routine);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int resumeFrame;
        internal double resumeTime;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            // This stub only fills serialized defaults and calls no Awake or OnEnable, unlike
            // Unity, whose CreateInstance runs both on the new ScriptableObject.
            var instance = (T)Activator.CreateInstance(typeof(T), true);
            Serializer.FillDefaults(instance, 0);
            return instance;
        }
    }

    /// <summary>
    /// Art placeholders: a sprite or a clip is only a named asset here.
    /// </summary>
    public sealed class Sprite : Object
    {
    }

    public sealed class AudioClip : Object
    {
    }

    public sealed class Transform : Component
    {
        private Transform _parent;
        internal readonly List<Transform> children = new();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Transform parent => _parent;

        public Vector3 position
        {
            // This stub's Transform has no scale, so world position is only the parent's position
            // plus its rotated local offset, unlike Unity, where localScale also scales a child's
            // offset.
            get => _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition;
            set => localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
        }

        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;

        public void SetParent(Transform parent) => SetParent(parent, true);

        /// <summary>
        /// With worldPositionStays the world pose is kept, otherwise the local pose.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            var (worldPosition, worldRotation) = (position, rotation);
            Attach(parent);
            if (worldPositionStays)
            {
                rotation = worldRotation;
                position = worldPosition;
            }
            EngineHost.Sync(gameObject);
        }

        internal void Attach(Transform parent)
        {
            _parent?.children.Remove(this);
            _parent = parent;
            parent?.children.Add(this);
        }
    }
}
