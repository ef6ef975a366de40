// Stand-in for the Unity player loop, with Time, Debug, Input and PlayerPrefs. Host is the host's
// side, for the start and the tests only: it builds a fresh scene, starts it, runs fixed steps
// and presses keys. Messages are found by name on each script, private ones and those of base
// classes included.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Host
    {
        public const float Step = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame;
        static bool running;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Ends the running scene; what is created next is built, not yet awake.</summary>
        public static void NewScene()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                    c.destroyed = true;
            }
            objects = new List<GameObject>();
            scripts = new List<MonoBehaviour>();
            coroutines = new List<Coroutine>();
            Physics.Clear();
            running = false;
            frame = 0;
            Time.Reset();
            Input.Reset();
        }

        /// <summary>Keeps the object and its children out of the running scene.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        /// <summary>Wakes the built scene: Awake, then OnEnable, for what is active.</summary>
        public static void Play()
        {
            running = true;
            Refresh(objects.Where(g => g.transform.parentT is null).SelectMany(GameObject.Tree).ToList());
        }

        public static GameObject Find(string name)
        {
            return objects.FirstOrDefault(g => g.name == name && !g.destroyed && !Ancestors(g).Any(p => p.prefab));
        }

        static IEnumerable<GameObject> Ancestors(GameObject g)
        {
            for (; g is not null; g = g.transform.parentT?.gameObject)
                yield return g;
        }

        public static void PressKey(KeyCode key) { Input.pendingDown.Add(key); }
        public static void ReleaseKey(KeyCode key) { Input.pendingUp.Add(key); }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Step); i > 0; i--)
                Frame();
        }

        /// <summary>One fixed step: Start for new scripts, FixedUpdate and physics while time
        /// runs, Update, then coroutines.</summary>
        public static void Frame()
        {
            frame++;
            Input.BeginFrame();
            Time.deltaTime = Step * Time.timeScale;
            foreach (MonoBehaviour mb in Live())
                if (!mb.started)
                {
                    mb.started = true;
                    Send(mb, "Start", null);
                }
            // Each frame runs exactly one FixedUpdate and one physics step, and timeScale changes
            // their length. In Unity the fixed step keeps its length and timeScale changes how
            // many of them run.
            if (Time.deltaTime > 0)
            {
                Time.now += Time.deltaTime;
                foreach (MonoBehaviour mb in Live())
                    Send(mb, "FixedUpdate", null);
                Physics.Simulate(Time.deltaTime);
            }
            foreach (MonoBehaviour mb in Live())
                if (mb.started)
                    Send(mb, "Update", null);
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && frame >= c.resumeFrame && Time.now >= c.resumeTime - 1e-6 && (c.waitFor == null || c.waitFor.done))
                    Advance(c);
            coroutines.RemoveAll(c => c.done);
            scripts.RemoveAll(mb => mb.destroyed);
            objects.RemoveAll(g => g.destroyed);
        }

        static MonoBehaviour[] Live()
        {
            return scripts.Where(mb => mb.isOn && !mb.destroyed).ToArray();
        }

        internal static void Advance(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (c.done)
                return;
            c.done = !more;
            object y = more ? c.routine.Current : null;
            c.resumeFrame = frame + 1;
            c.resumeTime = y is WaitForSeconds w ? Time.now + w.seconds : 0;
            c.waitFor = y as Coroutine;
        }

        internal static void Send(MonoBehaviour mb, string message, object arg)
        {
            if (mb.destroyed)
                return;
            Type type = mb.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
                methods[(type, message)] = m;
            }
            if (m == null)
                return;
            try
            {
                m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void Refresh(GameObject root)
        {
            Refresh(GameObject.Tree(root).ToList());
        }

        static void Refresh(List<GameObject> gos)
        {
            if (!running)
                return;
            foreach (GameObject go in gos)
                if (go.activeInHierarchy)
                    foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                        if (!mb.awoken)
                        {
                            mb.awoken = true;
                            Send(mb, "Awake", null);
                        }
            foreach (GameObject go in gos)
            {
                bool active = go.activeInHierarchy;
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    bool on = active && mb.enabled && mb.awoken;
                    if (on != mb.isOn)
                    {
                        mb.isOn = on;
                        Send(mb, on ? "OnEnable" : "OnDisable", null);
                    }
                    if (!active)
                        mb.StopAllCoroutines();
                }
            }
        }
    }

    public static class Time
    {
        internal static double now;
        public static float deltaTime;
        public static float timeScale = 1;
        public static float time { get { return (float)now; } }

        internal static void Reset()
        {
            now = 0;
            deltaTime = 0;
            timeScale = 1;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        /// <summary>Draws nothing: no renderer here.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public enum KeyCode { LeftArrow, RightArrow, UpArrow, DownArrow, LeftAlt, Space }

    public static class Input
    {
        internal static HashSet<KeyCode> pendingDown = new HashSet<KeyCode>(), pendingUp = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        /// <summary>The accelerometer's reading, set by the host.</summary>
        public static Vector3 acceleration { get; set; }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        internal static void BeginFrame()
        {
            down = pendingDown;
            up = pendingUp;
            pendingDown = new HashSet<KeyCode>();
            pendingUp = new HashSet<KeyCode>();
        }

        internal static void Reset()
        {
            pendingDown.Clear();
            pendingUp.Clear();
            BeginFrame();
            acceleration = Vector3.zero;
        }
    }

    /// <summary>Ints and strings, written to the file that the host names at each change, or
    /// kept in memory only when it names none.</summary>
    public static class PlayerPrefs
    {
        class Data
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static Data data = new Data();
        static string path;

        /// <summary>Host side: reads the file, or starts empty in memory when path is null.</summary>
        public static void Open(string filePath)
        {
            path = filePath;
            data = path != null && File.Exists(path) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(path)) : new Data();
        }

        public static bool HasKey(string key) { return data.Ints.ContainsKey(key) || data.Strings.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return data.Ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return data.Strings.TryGetValue(key, out string v) ? v : defaultValue; }
        /// <summary>
        /// Setting a key as one type leaves any value it holds as the other type, so GetInt and
        /// GetString can both answer for one key. Unity keeps one value per key, so there the newer
        /// set replaces the older.
        /// </summary>
        public static void SetInt(string key, int value) { data.Ints[key] = value; Save(); }
        public static void SetString(string key, string value) { data.Strings[key] = value; Save(); }
        public static void DeleteKey(string key) { data.Ints.Remove(key); data.Strings.Remove(key); Save(); }

        static void Save()
        {
            if (path != null)
                File.WriteAllText(path, JsonSerializer.Serialize(data));
        }
    }
}
