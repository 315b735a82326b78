// Stand-in for the Unity engine's player loop, Time, PlayerPrefs, Resources, Application and Debug
// (Unity 4 API), written for this project. Engine is for the host alone: it runs frames, resets
// the scene and registers prefabs, since there are no scenes or asset files here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        static readonly HashSet<Behaviour> started = new HashSet<Behaviour>();
        static readonly List<(Object target, string method, float left, float rate)> timers = new List<(Object, string, float, float)>();
        static readonly List<GameObject> doomed = new List<GameObject>();

        /// <summary>The objects in the scene, active or not, for the host to list.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>
        /// One frame: Start where due, Update on enabled scripts of active objects, invoke and delayed
        /// destroy timers, then the frame's destroys. What the frame creates starts in the next.
        /// </summary>
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.timeSinceLevelLoad += Time.deltaTime;
            List<Behaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Behaviour>()).ToList();
            foreach (Behaviour b in live)
                if (b.enabled && started.Add(b)) Call(b, "Start");
            foreach (Behaviour b in live)
                if (b.enabled && started.Contains(b) && b.gameObject.activeInHierarchy && !b.destroyed) Call(b, "Update");
            for (int i = 0, n = timers.Count; i < n; i++)
            {
                var timer = timers[i];
                timer.left -= Time.deltaTime;
                for (; timer.left <= 0 && !timer.target.destroyed; timer.left += timer.rate)
                {
                    if (timer.method == null) doomed.Add((GameObject)timer.target);
                    else if (((Component)timer.target).gameObject.activeInHierarchy) Call(timer.target, timer.method);
                    if (timer.rate <= 0) break;
                }
                if (timer.target.destroyed || (timer.left <= 0 && timer.rate <= 0)) { timers.RemoveAt(i--); n--; }
                else timers[i] = timer;
            }
            while (doomed.Count > 0)
            {
                GameObject[] now = doomed.ToArray();
                doomed.Clear();
                foreach (GameObject o in now) Kill(o, true);
            }
        }

        static void Kill(GameObject o, bool root)
        {
            if (o.destroyed) return;
            foreach (Transform child in o.transform.children.ToArray()) Kill(child.gameObject, false);
            foreach (Component c in o.components.ToArray()) Call(c, "OnDestroy");
            if (root) o.transform.parent = null;
            o.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
            objects.Remove(o);
        }

        /// <summary>Destroys the scene and empties PlayerPrefs, the prefabs and the clock.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects) { o.destroyed = true; o.components.ForEach(c => c.destroyed = true); }
            objects.Clear();
            prefabs.Clear();
            started.Clear();
            timers.Clear();
            doomed.Clear();
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1;
            Time.deltaTime = Time.timeSinceLevelLoad = 0;
            Application.quitRequested = false;
        }

        /// <summary>Takes the object out of the scene so that it only serves as an original, found by Resources.Load under path.</summary>
        public static void Prefab(GameObject gameObject, string path = null)
        {
            void Remove(Transform t) { objects.Remove(t.gameObject); t.children.ForEach(Remove); }
            Remove(gameObject.transform);
            if (path != null) prefabs[path] = gameObject;
        }

        internal static Object Load(string path)
        {
            if (prefabs.TryGetValue(path, out Object prefab)) return prefab;
            return File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Texture { name = path } : null;
        }

        internal static void Destroy(GameObject obj, float t)
        {
            if (t > 0) timers.Add((obj, null, t, 0));
            else doomed.Add(obj);
        }

        internal static void Repeat(MonoBehaviour owner, string method, float time, float rate) => timers.Add((owner, method, time, rate));

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a script's method by name, public or not, declared on its class or a base.</summary>
        internal static void Call(Object target, string name)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null; t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, name)] = method;
            }
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float timeSinceLevelLoad { get; internal set; }
    }

    /// <summary>Saved values, kept in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) ? (int)v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Resources
    {
        /// <summary>A prefab the host registered under the path, else a PNG under Resources/ as a Texture, else null.</summary>
        public static Object Load(string path) => Engine.Load(path);
    }

    public static class Application
    {
        /// <summary>For the host: set once Quit was called.</summary>
        public static bool quitRequested { get; internal set; }

        public static void Quit() => quitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
