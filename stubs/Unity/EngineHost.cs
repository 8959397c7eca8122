// A plain stand-in for the Unity engine, not Unity itself: the engine's loop (messages, frames,
// fixed steps, coroutines, cloning) and the host helpers that the example and the tests use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Plays the engine's part for a host: it builds objects as a scene would (fields set, then
    /// activated), runs frames and sets the input between them.
    /// </summary>
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<Coroutine> coroutines = new();
        internal static readonly List<AsyncOperation> operations = new();
        internal static double time;
        private static double _fixedAccumulator;
        private static int _frameCount;

        private static readonly Dictionary<(Type, string), MethodInfo> Methods = new();

        /// <summary>
        /// Runs one frame: fixed steps on scaled time, Starts, Updates, then coroutines.
        /// </summary>
        public static void Frame(float seconds = 0.02f)
        {
            _frameCount++;
            Input.NextFrame();
            foreach (var operation in operations.ToArray()) operation.Advance();

            var scaled = seconds * Time.timeScale;
            time += scaled;
            RunStarts();
            _fixedAccumulator += scaled;
            Time.deltaTime = Time.fixedDeltaTime;
            // Steps run for as long as the accumulator holds one, with no cap, so a long frame
            // gives many FixedUpdate calls. Unity instead limits the time a frame can add through
            // Time.maximumDeltaTime.
            while (_fixedAccumulator >= Time.fixedDeltaTime - 1e-6)
            {
                _fixedAccumulator -= Time.fixedDeltaTime;
                CallAll("FixedUpdate");
            }

            Time.deltaTime = scaled;
            RunStarts();
            CallAll("Update");
            RunCoroutines();
        }

        /// <summary>
        /// Runs frames of the given length for about the given time.
        /// </summary>
        public static void Run(float seconds, float frame = 0.02f)
        {
            for (int i = 0, count = (int)Math.Round(seconds / frame); i < count; i++) Frame(frame);
        }

        /// <summary>
        /// Sets exactly these keys and mouse buttons as held from the next frame on.
        /// </summary>
        public static void Hold(params KeyCode[] keys) => Input.Hold(keys);

        public static Vector3 MousePosition
        {
            set => Input.mousePosition = value;
        }

        public static bool IsEditor
        {
            set => Application.isEditor = value;
        }

        /// <summary>
        /// A new object, under parent with its local pose kept; a scene sets fields on an inactive one.
        /// </summary>
        public static GameObject Create(string name, Transform parent = null, bool active = true)
        {
            var go = new GameObject(name);
            go.SetActive(active);
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>
        /// Adds a component whose serialized fields are set by path before it wakes, as a scene's are.
        /// </summary>
        public static T Add<T>(GameObject go, params (string path, object value)[] fields) where T : Component
        {
            var component = (T)go.AddAsleep(typeof(T));
            foreach (var (path, value) in fields) Set(component, path, value);
            Sync(go);
            return component;
        }

        /// <summary>
        /// A snapshot of the components of that type on active objects.
        /// </summary>
        public static T[] FindAll<T>() =>
            objects.ToArray().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>().ToArray()).ToArray();

        /// <summary>
        /// Sets a serialized field, private or nested ("core.interactComponent.interactMaxDistance").
        /// </summary>
        public static void Set(object target, string path, object value) => SetPath(target, path.Split('.'), 0, value);

        /// <summary>
        /// Clears the scene and resets time, input, cursor, scenes and the random seed.
        /// </summary>
        public static void Reset()
        {
            foreach (var go in objects)
            {
                go.destroyed = true;
                foreach (var component in go.components) component.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            operations.Clear();
            time = _fixedAccumulator = 0;
            _frameCount = 0;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Time.deltaTime = 0f;
            Input.Hold();
            Input.NextFrame();
            Input.mousePosition = Vector3.zero;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            Application.isEditor = false;
            SceneManager.activeSceneName = "";
            Random.InitState(0);
        }

        private static void SetPath(object target, string[] names, int index, object value)
        {
            FieldInfo field = null;
            for (var type = target.GetType(); field == null && type != null; type = type.BaseType)
            {
                field = type.GetField(names[index], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (field == null) throw new MissingFieldException(target.GetType().Name, names[index]);

            if (index == names.Length - 1)
            {
                field.SetValue(target, field.FieldType.IsEnum && value is int number ? Enum.ToObject(field.FieldType, number) : value);
                return;
            }
            var child = field.GetValue(target);
            SetPath(child, names, index + 1, value);
            if (field.FieldType.IsValueType) field.SetValue(target, child);
        }

        internal static IEnumerable<GameObject> Hierarchy(GameObject root)
        {
            yield return root;
            foreach (var child in root.transform.children.ToArray())
            {
                foreach (var go in Hierarchy(child.gameObject)) yield return go;
            }
        }

        /// <summary>
        /// Brings every script under root in line with its object's state: Awake when first active,
        /// then OnEnable or OnDisable when its enabled-and-active state changes.
        /// </summary>
        internal static void Sync(GameObject root)
        {
            foreach (var go in Hierarchy(root).ToArray())
            {
                foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (behaviour.destroyed) continue;
                    if (!behaviour.awoken && go.activeInHierarchy)
                    {
                        behaviour.awoken = true;
                        Send(behaviour, "Awake");
                    }

                    var enable = behaviour.awoken && behaviour.isEnabled && go.activeInHierarchy && !behaviour.destroyed;
                    if (enable != behaviour.enableCalled)
                    {
                        behaviour.enableCalled = enable;
                        Send(behaviour, enable ? "OnEnable" : "OnDisable");
                    }
                }
            }
        }

        /// <summary>
        /// Calls a Unity message by name whatever its access; an exception it throws reaches the host.
        /// </summary>
        internal static void Send(MonoBehaviour behaviour, string name, object value = null)
        {
            var type = behaviour.GetType();
            if (!Methods.TryGetValue((type, name), out var method))
            {
                for (var t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }
                Methods[(type, name)] = method;
            }
            if (method == null) return;

            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException exception)
            {
                // The exception is rethrown to the host with its original stack, ending the frame
                // there. Unity instead logs an exception from a message and goes on with the other
                // scripts.
                ExceptionDispatchInfo.Capture(exception.InnerException!).Throw();
            }
        }

        /// <summary>
        /// Whether the script is enabled on an active object now; earlier scripts may have changed that.
        /// </summary>
        private static bool Running(MonoBehaviour behaviour) =>
            behaviour.isEnabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;

        private static void RunStarts()
        {
            foreach (var behaviour in FindAll<MonoBehaviour>())
            {
                if (behaviour.started || !Running(behaviour)) continue;
                behaviour.started = true;
                Send(behaviour, "Start");
            }
        }

        private static void CallAll(string message)
        {
            foreach (var behaviour in FindAll<MonoBehaviour>())
            {
                if (behaviour.started && Running(behaviour)) Send(behaviour, message);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        /// <summary>
        /// A coroutine stops with its object; any yielded value waits a frame, WaitForSeconds scaled time.
        /// </summary>
        private static void RunCoroutines()
        {
            foreach (var coroutine in coroutines.ToArray())
            {
                if (!coroutines.Contains(coroutine)) continue;
                if (!coroutine.owner || !coroutine.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(coroutine);
                    continue;
                }
                if (_frameCount >= coroutine.resumeFrame && time + 1e-6 >= coroutine.resumeTime) Advance(coroutine);
            }
        }

        private static void Advance(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
                return;
            }
            coroutine.resumeFrame = _frameCount + 1;
            coroutine.resumeTime = coroutine.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        /// <summary>
        /// Destruction takes effect at once here: OnDisable and OnDestroy run, and the object
        /// leaves its lists before this returns. Unity's Object.Destroy waits until the end of the
        /// current frame's update loop.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (!obj) return;
            switch (obj)
            {
                case GameObject go:
                    foreach (var child in go.transform.children.ToArray()) Destroy(child.gameObject);
                    foreach (var component in go.components.ToArray()) Destroy(component);
                    go.transform.Attach(null);
                    objects.Remove(go);
                    break;
                case MonoBehaviour behaviour:
                    if (behaviour.enableCalled)
                    {
                        behaviour.enableCalled = false;
                        Send(behaviour, "OnDisable");
                    }
                    if (behaviour.awoken) Send(behaviour, "OnDestroy");
                    behaviour.gameObject.components.Remove(behaviour);
                    break;
                case Component component:
                    component.gameObject.components.Remove(component);
                    break;
            }
            obj.destroyed = true;
        }

        /// <summary>
        /// Clones the whole hierarchy of the original: serialized fields are deep-copied, references
        /// into that hierarchy point at the clone's parts, others are kept. The clone runs if active.
        /// </summary>
        internal static T Clone<T>(T original, Transform parent, (Vector3 position, Quaternion rotation)? pose) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var root = CloneTree(source, map);
            foreach (var (from, to) in map)
            {
                if (from is Component && from is not Transform) Serializer.CopyFields(from, to, map);
            }

            root.name = source.name + "(Clone)";
            root.transform.Attach(parent);
            pose ??= parent == null ? (source.transform.position, source.transform.rotation) : null;
            if (pose is var (position, rotation))
            {
                root.transform.rotation = rotation;
                root.transform.position = position;
            }
            Sync(root);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name) { layer = source.layer, tag = source.tag, activeSelf = source.activeSelf };
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (var component in source.components.Where(component => component is not Transform))
            {
                var copy = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.gameObject = clone;
                if (component is Behaviour behaviour) ((Behaviour)copy).isEnabled = behaviour.isEnabled;
                clone.components.Add(copy);
                map[component] = copy;
            }
            foreach (var child in source.transform.children)
            {
                CloneTree(child.gameObject, map).transform.Attach(clone.transform);
            }
            return clone;
        }
    }

    /// <summary>
    /// What Unity's serializer does to a script's fields: public or [SerializeField] fields of
    /// serializable types, never null for [Serializable] classes, arrays and strings.
    /// </summary>
    internal static class Serializer
    {
        private static bool IsSerializable(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)) return true;
            // Arrays of arrays and lists of lists pass this check, unlike Unity, whose serializer
            // skips such nested collections.
            if (type.IsArray) return IsSerializable(type.GetElementType());
            if (IsList(type)) return IsSerializable(type.GetGenericArguments()[0]);
            return !type.IsAbstract && !type.IsInterface && !typeof(Delegate).IsAssignableFrom(type) &&
                   (type.Attributes & System.Reflection.TypeAttributes.Serializable) != 0 &&
                   type.Namespace?.StartsWith("System") != true;
        }

        private static bool IsList(Type type) => type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);

        private static bool IsNested(Type type) =>
            !type.IsPrimitive && !type.IsEnum && type != typeof(string) && !typeof(Object).IsAssignableFrom(type) && !type.IsArray && !IsList(type);

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsInitOnly && !field.IsNotSerialized && IsSerializable(field.FieldType) &&
                        (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                    {
                        yield return field;
                    }
                }
            }
        }

        internal static void FillDefaults(object target, int depth)
        {
            foreach (var field in Fields(target.GetType()))
            {
                var type = field.FieldType;
                var value = field.GetValue(target);
                if (value == null)
                {
                    if (type == typeof(string)) value = "";
                    else if (type.IsArray) value = Array.CreateInstance(type.GetElementType()!, 0);
                    else if (IsList(type) || (IsNested(type) && depth < 10)) value = Activator.CreateInstance(type, true);
                    else continue;
                    field.SetValue(target, value);
                }

                if (IsNested(type) && depth < 10)
                {
                    FillDefaults(value, depth + 1);
                    if (type.IsValueType) field.SetValue(target, value);
                }
            }
        }

        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var field in Fields(from.GetType())) field.SetValue(to, Copy(field.GetValue(from), map));
        }

        private static object Copy(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object obj:
                    return map.TryGetValue(obj, out var mapped) ? mapped : obj;
                case Array array:
                    var arrayCopy = Array.CreateInstance(array.GetType().GetElementType()!, array.Length);
                    for (var i = 0; i < array.Length; i++) arrayCopy.SetValue(Copy(array.GetValue(i), map), i);
                    return arrayCopy;
                case IList list when IsList(list.GetType()):
                    var listCopy = (IList)Activator.CreateInstance(list.GetType());
                    foreach (var item in list) listCopy!.Add(Copy(item, map));
                    return listCopy;
            }

            var type = value.GetType();
            if (!IsNested(type)) return value;
            var copy = Activator.CreateInstance(type, true);
            CopyFields(value, copy, map);
            return copy;
        }
    }
}
