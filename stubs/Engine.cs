// Stand-in of the Unity engine's player loop (UnityEngine): lifecycle messages found by reflection,
// coroutines, deferred destruction, copying of hierarchies, time, keys and randomness. The class
// Engine is the host's part and not Unity's: it runs frames, holds keys and makes prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static int frame;

        /// <summary>Set by Application.Quit.</summary>
        public static bool HasQuit { get; internal set; }

        /// <summary>An object that is neither updated nor found; its Instantiate copies are live.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) {prefab = true};

        public static void Hold(KeyCode key) => keys.Add(key);

        public static void Release(KeyCode key) => keys.Remove(key);

        /// <summary>Forgets every object, coroutine, key, the time and the loaded scene.</summary>
        public static void Reset()
        {
            objects.Clear();
            doomed.Clear();
            keys.Clear();
            coroutines.Clear();
            Time.time = 0;
            HasQuit = false;
            SceneManagement.SceneManager.LoadScene(null);
        }

        /// <summary>Start, Update, coroutines, destruction, then end-of-frame coroutines.</summary>
        public static void Frame(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var behaviours = objects.Where(o => o.live).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started && Running(b)))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (var behaviour in behaviours.Where(b => b.started && Running(b))) Send(behaviour, "Update");
            Resume(c => !(c.wait is WaitForEndOfFrame) && c.since < frame && !(c.wait is WaitWhile w && w.predicate()));
            Purge();
            Resume(c => c.wait is WaitForEndOfFrame);
            Purge();
        }

        private static bool Running(MonoBehaviour behaviour)
            => !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.live && behaviour.gameObject.activeInHierarchy;

        internal static void Send(MonoBehaviour target, string method, object argument = null)
        {
            for (var type = target.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var found = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == method && (argument is null
                        ? m.GetParameters().Length == 0
                        : m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(argument)));
                if (found != null)
                {
                    found.Invoke(target, BindingFlags.DoNotWrapExceptions, null, argument is null ? null : new[] {argument}, null);
                    return;
                }
            }
        }

        internal static void Awake(GameObject gameObject)
        {
            if (!gameObject.live || !gameObject.activeInHierarchy) return;
            foreach (var transform in gameObject.transform.Hierarchy().Where(t => t.gameObject.activeInHierarchy).ToList())
            foreach (var behaviour in transform.gameObject.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        private static void Step(Coroutine coroutine)
        {
            do
            {
                if (!coroutine.routine.MoveNext())
                {
                    Finish(coroutine);
                    return;
                }
                coroutine.wait = coroutine.routine.Current is IEnumerator nested
                    ? Start(coroutine.owner, nested)
                    : coroutine.routine.Current;
                coroutine.since = frame;
            }
            while (coroutine.wait is Coroutine inner && inner.done);
        }

        private static void Finish(Coroutine coroutine)
        {
            coroutine.done = true;
            coroutines.Remove(coroutine);
            foreach (var waiting in coroutines.Where(c => c.wait == coroutine).ToList()) Step(waiting);
        }

        private static void Resume(Func<Coroutine, bool> ready)
        {
            foreach (var coroutine in coroutines.ToList())
                if (!coroutine.done && !(coroutine.wait is Coroutine) && ready(coroutine)) Step(coroutine);
        }

        private static void Purge()
        {
            while (doomed.Count > 0)
            {
                var target = doomed[0];
                doomed.RemoveAt(0);
                if (target.destroyed) continue;
                if (target is GameObject gameObject)
                {
                    gameObject.transform.parent?.children.Remove(gameObject.transform);
                    foreach (var transform in gameObject.transform.Hierarchy().ToList())
                    {
                        foreach (var component in transform.gameObject.components.ToList()) Remove(component);
                        transform.gameObject.destroyed = true;
                        objects.Remove(transform.gameObject);
                    }
                }
                else if (target is Component component)
                {
                    Remove(component);
                }
            }
        }

        private static void Remove(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                if (behaviour.awoken) Send(behaviour, "OnDestroy");
                foreach (var coroutine in coroutines.Where(c => c.owner == behaviour).ToList()) Finish(coroutine);
            }
            component.destroyed = true;
            component.gameObject.components.Remove(component);
        }

        /// <summary>
        /// Copies the hierarchy of original with every component's fields; a field that points inside
        /// the hierarchy points at the copy's counterpart. The copy is placed, then woken.
        /// </summary>
        internal static T Copy<T>(T original, Action<Transform> place) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            var root = Clone(source.transform, null, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (var type = pair.Key.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!typeof(Delegate).IsAssignableFrom(field.FieldType)) field.SetValue(pair.Value, Map(field.GetValue(pair.Key), map));
                if (pair.Key is Behaviour behaviour) ((Behaviour) pair.Value).enabled = behaviour.enabled;
            }
            place(root);
            Awake(root.gameObject);
            return (T) map[original];
        }

        private static Transform Clone(Transform source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) {layer = source.gameObject.layer, tag = source.gameObject.tag, active = source.gameObject.activeSelf};
            map[source.gameObject] = copy;
            map[source] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = parent is null ? source.position : source.localPosition;
            copy.transform.localRotation = parent is null ? source.rotation : source.localRotation;
            foreach (var component in source.gameObject.components.Where(c => !(c is Transform)))
                map[component] = copy.Attach((Component) Activator.CreateInstance(component.GetType(), true));
            foreach (var child in source.children) Clone(child, copy.transform, map);
            return copy.transform;
        }

        private static object Map(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object reference when map.TryGetValue(reference, out var counterpart):
                    return counterpart;
                case Array array:
                    var copy = (Array) array.Clone();
                    for (var i = 0; i < copy.Length; i++) copy.SetValue(Map(array.GetValue(i), map), i);
                    return copy;
                case IList list when list.GetType().IsGenericType:
                    var items = (IList) Activator.CreateInstance(list.GetType());
                    foreach (var item in list) items.Add(Map(item, map));
                    return items;
                default:
                    // Any other reference, such as an instance of a plain class, is shared by
                    // original and copy here, while Unity's Instantiate gives the copy its own
                    // instance of a serializable class.
                    return value;
            }
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal object wait;
        internal int since;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public sealed class WaitForEndOfFrame { }

    public sealed class WaitWhile
    {
        internal readonly Func<bool> predicate;

        public WaitWhile(Func<bool> predicate) => this.predicate = predicate;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode { None, Return, Escape, Space }

    public static class Input
    {
        public static bool anyKey => Engine.keys.Count > 0;

        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

        /// <summary>
        /// NextDouble stays below 1, so maxInclusive itself is never returned here, although
        /// Unity's float Range can return it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive)
            => minInclusive + (float) random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Only sets the flag and nothing stops, unlike Unity, which closes the running player.
        /// </summary>
        public static void Quit() => Engine.HasQuit = true;
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenuAttribute : Attribute
    {
        public ContextMenuAttribute(string itemName) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    /// <summary>Keeps the scene it was last told to load; the objects stay.</summary>
    public static class SceneManager
    {
        private static Scene active = new Scene {buildIndex = -1};

        /// <summary>
        /// The active scene changes at once here; in Unity the load completes in the next frame and
        /// GetActiveScene returns the old scene until then.
        /// </summary>
        public static void LoadScene(string sceneName) => active = new Scene {name = sceneName, buildIndex = -1};

        public static void LoadScene(int sceneBuildIndex) => active = new Scene {buildIndex = sceneBuildIndex};

        public static Scene GetActiveScene() => active;
    }
}
