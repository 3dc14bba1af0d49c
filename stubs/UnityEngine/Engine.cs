// Stand-in for Unity's player loop, with the few calls a host needs to drive it: step a frame,
// keep prefabs aside, read what was shown and heard. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending
        {
            public MonoBehaviour target;
            public string method;
            public float due;

            public Pending(MonoBehaviour target, string method, float due)
            {
                this.target = target;
                this.method = method;
                this.due = due;
            }
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> unstarted = new List<Component>();
        internal static List<Pending> invokes = new List<Pending>();
        static List<GameObject> doomed = new List<GameObject>();
        static string sceneToLoad;
        internal static string sceneName = "";
        internal static float time;
        internal static float frameTime;
        internal static bool inFixedStep;
        static float fixedTime;

        /// <summary>
        /// What the frames did that a speaker or an animator shows: (who, what), in order.
        /// </summary>
        public static List<(Component who, string what)> events = new List<(Component, string)>();

        /// <summary>
        /// The GUI labels drawn by the last frame's OnGUI.
        /// </summary>
        public static List<string> labels = new List<string>();

        public static bool quit;

        /// <summary>
        /// The objects of the loaded scene, prefabs left out.
        /// </summary>
        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed);

        public static void Reset()
        {
            objects.Clear();
            unstarted.Clear();
            invokes.Clear();
            doomed.Clear();
            events.Clear();
            labels.Clear();
            sceneToLoad = null;
            sceneName = "";
            time = fixedTime = 0;
            quit = false;
            Time.timeScale = 1;
            Input.Clear();
        }

        /// <summary>
        /// Sets an object and its children aside as a template: not updated, not found, until
        /// cloned.
        /// </summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            objects.Remove(go);
            unstarted.RemoveAll(c => c.gameObject == go);
            foreach (Transform child in go.transform.children)
            {
                Prefab(child.gameObject);
            }
            return go;
        }

        internal static void Report(Component who, string what) => events.Add((who, what));

        /// <summary>
        /// Runs one frame of realSeconds: Start, FixedUpdate and physics, Update, Invoke,
        /// animators, LateUpdate, OnGUI, then destruction and a scene load.
        /// </summary>
        public static void Frame(float realSeconds)
        {
            Input.BeginFrame();
            frameTime = realSeconds * Time.timeScale;
            StartPending();
            fixedTime += frameTime;
            while (fixedTime >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
            {
                fixedTime -= Time.fixedDeltaTime;
                inFixedStep = true;
                Send("FixedUpdate");
                Physics2D.Step();
                inFixedStep = false;
                StartPending();
            }
            time += frameTime;
            Send("Update");
            RunInvokes();
            foreach (Animator a in Running<Animator>())
            {
                a.Step();
            }
            Send("LateUpdate");
            labels.Clear();
            Send("OnGUI");
            EndFrame();
        }

        internal static IEnumerable<T> Running<T>() where T : Component
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is T t && !c.destroyed && !unstarted.Contains(c) && c.Runs)
                    {
                        yield return t;
                    }
                }
            }
        }

        static void Send(string message)
        {
            foreach (Component c in Running<Component>())
            {
                c.Call(message);
            }
        }

        /// <summary>
        /// Start once, before the first Update, for every active and enabled component.
        /// </summary>
        static void StartPending()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (Component c in unstarted.ToArray())
                {
                    if (!c.destroyed && c.Runs)
                    {
                        unstarted.Remove(c);
                        c.Call("Start");
                        any = true;
                    }
                }
            }
        }

        static void RunInvokes()
        {
            while (true)
            {
                Pending next = null;
                foreach (Pending p in invokes)
                {
                    if (p.due <= time && (next == null || p.due < next.due))
                    {
                        next = p;
                    }
                }
                if (next == null)
                {
                    return;
                }
                invokes.Remove(next);
                if (!next.target.destroyed)
                {
                    MethodInfo m = MonoBehaviour.Method(next.target.GetType(), next.method);
                    if (m == null)
                    {
                        // A missing method throws here, whereas Unity only logs an error for an
                        // Invoke it cannot call.
                        throw new MissingMethodException(next.target.GetType().Name, next.method);
                    }
                    next.target.Call(next.method);
                }
            }
        }

        static void EndFrame()
        {
            foreach (GameObject go in doomed.ToArray())
            {
                Remove(go);
            }
            doomed.Clear();
            if (sceneToLoad != null)
            {
                foreach (GameObject go in objects.ToArray())
                {
                    Remove(go);
                }
                objects.Clear();
                unstarted.Clear();
                invokes.Clear();
                sceneName = sceneToLoad;
                sceneToLoad = null;
                SceneManager.Loaded(new Scene(sceneName));
            }
        }

        static void Remove(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Remove(child.gameObject);
            }
            objects.Remove(go);
            invokes.RemoveAll(p => ReferenceEquals(p.target.gameObject, go));
        }

        internal static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                doomed.Add(go);
            }
            else if (obj is Component c)
            {
                // The component goes at once here, unlike Unity, which destroys it at the end of
                // the frame.
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        internal static void LoadScene(string name) => sceneToLoad = name;

        /// <summary>
        /// Clones an object with its children and components, copying their fields, and points
        /// references to the original's own parts at the clone's.
        /// </summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original is Component comp ? comp.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToArray())
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            copy.transform.position = position ?? source.transform.position;
            copy.transform.rotation = rotation ?? source.transform.rotation;
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            foreach (Component c in source.components)
            {
                map[c] = c is Transform ? copy.transform : copy.AddComponent(c.GetType());
            }
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform);
                childCopy.transform.localPosition = child.localPosition;
            }
            return copy;
        }

        /// <summary>
        /// Scripts keep what Unity would save with them, their public and [SerializeField] fields;
        /// the stand-in's own components keep all their state.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool saved = f.IsPublic || f.IsDefined(typeof(SerializeField)) || (engineType && !f.IsNotSerialized);
                    if (saved)
                    {
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
                    }
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(CopyValue(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is System.Collections.ICollection)
            {
                return Activator.CreateInstance(value.GetType(), value);
            }
            return value;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;

        /// <summary>
        /// The scaled frame time, or the fixed step inside FixedUpdate.
        /// </summary>
        public static float deltaTime => Engine.inFixedStep ? fixedDeltaTime : Engine.frameTime;
    }

    public enum KeyCode
    {
        A, D, S, Return, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, Alpha6, Alpha7, Alpha8
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> heldLastFrame = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();
        static HashSet<KeyCode> up = new HashSet<KeyCode>();
        static string typed = "";

        public static string inputString { get; private set; } = "";

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        /// <summary>
        /// Host: the key is down from the next frame until Release.
        /// </summary>
        public static void Hold(KeyCode key) => held.Add(key);

        public static void Release(KeyCode key) => held.Remove(key);

        /// <summary>
        /// Host: characters typed during the next frame.
        /// </summary>
        public static void Type(string text) => typed += text;

        internal static void Clear()
        {
            held.Clear();
            heldLastFrame.Clear();
            down.Clear();
            up.Clear();
            typed = inputString = "";
        }

        internal static void BeginFrame()
        {
            down = new HashSet<KeyCode>(held.Except(heldLastFrame));
            up = new HashSet<KeyCode>(heldLastFrame.Except(held));
            heldLastFrame = new HashSet<KeyCode>(held);
            inputString = typed;
            typed = "";
        }
    }

    public static class Application
    {
        /// <summary>
        /// Only sets a flag for the host to read, unlike Unity, where Quit closes the player.
        /// </summary>
        public static void Quit() => Engine.quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Diagnostics.Debug.WriteLine(message);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);

        /// <summary>
        /// Whole numbers from min up to max, max left out.
        /// </summary>
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);

        /// <summary>
        /// Any number from min to max, both included.
        /// </summary>
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    public static class Mathf
    {
        public static float Sin(float f) => (float)Math.Sin(f);

        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    /// <summary>
    /// Keys and values kept in a plain file of "key=i:value" or "key=s:value" lines, written at
    /// every change.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string path;
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (path != null && System.IO.File.Exists(path))
                    {
                        foreach (string line in System.IO.File.ReadAllLines(path))
                        {
                            int eq = line.IndexOf('=');
                            if (eq > 0)
                            {
                                values[line.Substring(0, eq)] = line.Substring(eq + 1);
                            }
                        }
                    }
                }
                return values;
            }
        }

        /// <summary>
        /// Host: reads the file again at the next access, as a new run of the program would.
        /// </summary>
        public static void Reload() => values = null;

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static int GetInt(string key) => Values.TryGetValue(key, out string v) && v.StartsWith("i:") ? int.Parse(v.Substring(2)) : 0;

        public static string GetString(string key) => Values.TryGetValue(key, out string v) && v.StartsWith("s:") ? v.Substring(2) : "";

        public static void SetInt(string key, int value) => Set(key, "i:" + value);

        /// <summary>
        /// Newlines become spaces here, unlike Unity, which stores the string as given.
        /// </summary>
        public static void SetString(string key, string value) => Set(key, "s:" + value.Replace("\n", " "));

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        static void Save()
        {
            if (path != null)
            {
                // Writes the file at every change, where Unity writes on Save or on quitting.
                System.IO.File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;

        public Scene(string name)
        {
            this.name = name;
        }
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        /// <summary>
        /// Raised when a scene has loaded, so the host can build its objects.
        /// </summary>
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>
        /// Takes effect at the end of the frame: the scene's objects go, static fields stay.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);

        public static Scene GetActiveScene() => new Scene(Engine.sceneName);

        internal static void Loaded(Scene scene) => sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
    }
}
