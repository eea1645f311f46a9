// Stand-in for the game engine's player loop (UnityEngine; not an engine): the loaded scene's
// objects, the frame (Awake/Start, FixedUpdate, physics, Update, coroutines, end of frame),
// scenes loaded through the builders the start registers, coroutines, Destroy (and OnDestroy),
// and Time, Application, Input, PlayerPrefs (kept in a file), Random and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>What the host (the start) drives: scene builders, frames and input.</summary>
    public static class Engine
    {
        public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        public static bool MouseHeld;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string activeScene = "", sceneToLoad;
        internal static KeyCode? keyDown;
        static KeyCode? keyPressed;
        static double time;
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double until;
            public int frame;
            public WWW www;
        }
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

        /// <summary>Loads a scene now (the launch).</summary>
        public static void Load(string scene)
        {
            sceneToLoad = scene;
            EndOfFrame();
        }

        /// <summary>Takes an object (and its children) out of the scene, as an asset to clone.</summary>
        public static void Prefab(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children) Prefab(child.gameObject);
        }

        public static void PressKey(KeyCode key) { keyPressed = key; }

        public static void Run(float seconds)
        {
            double end = time + seconds - 1e-6;
            while (time < end) Frame();
        }

        public static void Frame()
        {
            keyDown = keyPressed;
            keyPressed = null;
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                Wake(b);
                if (!b.started) { b.started = true; Send(b, "Start"); }
            }
            // FixedUpdate runs exactly once per frame here with the same step, unlike Unity, which
            // runs it zero or more times per frame on its own fixed timestep.
            foreach (MonoBehaviour b in Live<MonoBehaviour>()) Send(b, "FixedUpdate");
            Physics2D.Step(Time.deltaTime);
            foreach (MonoBehaviour b in Live<MonoBehaviour>()) Send(b, "Update");
            foreach (Routine r in routines.ToArray())
            {
                if (r.owner.destroyed) routines.Remove(r);
                else if (r.frame < frame && time >= r.until - 1e-6 && (r.www == null || r.www.isDone) && !Step(r)) routines.Remove(r);
            }
            time += Time.deltaTime;
            frame++;
            EndOfFrame();
            keyDown = null;
        }

        /// <summary>The enabled behaviours of type T on active objects in the scene.</summary>
        internal static IEnumerable<T> Live<T>() where T : Behaviour
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is T b && b.enabled && !b.destroyed) yield return b;
        }

        internal static void Send(MonoBehaviour b, string name, params object[] args)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args.Length == 0 ? null : args, null);
        }

        internal static void SendAll(GameObject go, string name, object arg)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed) Send(b, name, arg);
        }

        // Awake runs once for each behaviour.
        static void Wake(MonoBehaviour b)
        {
            if (!b.awake) { b.awake = true; Send(b, "Awake"); }
        }

        internal static void AwakeAll(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b) Wake(b);
            foreach (Transform child in go.transform.children.ToArray()) AwakeAll(child.gameObject);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            if (Step(r)) routines.Add(r);
        }

        // Runs the routine to its next yield; false when it has ended.
        static bool Step(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            object wait = r.body.Current;
            r.frame = frame;
            r.until = wait is WaitForSeconds w ? time + w.seconds : time;
            r.www = wait as WWW;
            return true;
        }

        internal static void Destroy(Object obj, float delay)
        {
            doomed.Add(new KeyValuePair<Object, double>(obj, time + delay));
        }

        static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component c) c.gameObject.components.Remove(c);
            if (obj is GameObject go)
            {
                objects.Remove(go);
                foreach (Component part in go.components)
                {
                    part.destroyed = true;
                    if (part is MonoBehaviour b && b.awake) Send(b, "OnDestroy");
                }
                foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
                go.transform.parent = null;
            }
        }

        static void EndOfFrame()
        {
            foreach (var d in doomed.ToArray())
                if (d.Value <= time + 1e-6)
                {
                    doomed.Remove(d);
                    if (!d.Key.destroyed) Kill(d.Key);
                }
            if (sceneToLoad == null) return;
            foreach (GameObject go in objects.ToArray()) Kill(go);
            routines.Clear();
            doomed.Clear();
            activeScene = sceneToLoad;
            sceneToLoad = null;
            Builders[activeScene]();
            foreach (MonoBehaviour b in Live<MonoBehaviour>()) Wake(b);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public static class Time
    {
        /// <summary>
        /// This is always 1/targetFrameRate, which is 1/60 s with the value set here. Unity instead
        /// measures the last frame's time, and its targetFrameRate defaults to -1.
        /// </summary>
        public static float deltaTime { get { return 1f / Application.targetFrameRate; } }
    }

    public static class Application
    {
        public static int targetFrameRate = 60;
        /// <summary>
        /// This writes the address to the console instead of opening it as Unity would.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    public enum KeyCode { D }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keyDown == key; }
        /// <summary>
        /// The button number is ignored here, so every query returns the one held flag. Unity
        /// reports each mouse button separately.
        /// </summary>
        public static bool GetMouseButton(int button) { return Engine.MouseHeld; }
    }

    /// <summary>Integer preferences kept in a file, one "key=value" a line.</summary>
    public static class PlayerPrefs
    {
        public static string Path = "PlayerPrefs.txt";

        static Dictionary<string, int> Read()
        {
            var prefs = new Dictionary<string, int>();
            if (File.Exists(Path))
                foreach (string line in File.ReadAllLines(Path))
                {
                    int at = line.LastIndexOf('=');
                    if (at > 0) prefs[line.Substring(0, at)] = int.Parse(line.Substring(at + 1));
                }
            return prefs;
        }

        static void Write(Dictionary<string, int> prefs)
        {
            File.WriteAllLines(Path, prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static bool HasKey(string key) { return Read().ContainsKey(key); }

        public static int GetInt(string key)
        {
            Read().TryGetValue(key, out int value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value;
            Write(prefs);
        }

        public static void DeleteAll() { Write(new Dictionary<string, int>()); }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();
        public static int Range(int min, int max) { return source.Next(min, max); }
        public static float Range(float min, float max) { return min + (max - min) * source.Next(0, 1000001) / 1000000f; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.sceneToLoad = sceneName; }
        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
    }
}
