// Stand-in for the Unity engine (namespace UnityEngine): the members the game's scripts call, and
// Runtime, through which the host program (examples/Host) plays Unity's part: it builds scenes,
// runs frames on a virtual clock and sends input. Plain C#; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: scene, frame loop, clock, pending work, output.</summary>
    public static class Runtime
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static bool building;
        static string next_scene;

        /// <summary>Builds the named scene's objects (set by the host).</summary>
        public static Action<string> scene_builder;
        /// <summary>What the game shows that a player would see or hear (sounds, URLs, shares).</summary>
        public static Action<string> output = Console.WriteLine;
        /// <summary>Called on the main thread at the start of every frame (network stand-ins deliver here).</summary>
        internal static event Action frame_start;
        /// <summary>Extra checks for work in flight, besides web requests (network stand-ins add theirs).</summary>
        internal static List<Func<bool>> busy = new List<Func<bool>>();
        internal static int web_requests;
        internal static int frame_count;
        public static string scene_name = "";
        public static bool net_on = true;
        internal static HashSet<KeyCode> keys_down = new HashSet<KeyCode>();

        public static IEnumerable<GameObject> all_objects => objects.ToList();
        public static bool pending => web_requests > 0 || busy.Any(b => b());

        /// <summary>Unloads the current scene and builds the named one, then wakes its objects.</summary>
        public static void load(string name)
        {
            foreach (var go in objects.ToList()) go.destroy_now();
            objects.Clear();
            coroutines.Clear();
            scene_name = name;
            building = true;
            try { scene_builder?.Invoke(name); }
            finally { building = false; }
            foreach (var go in objects.ToList())
                if (!go.destroyed && go.activeInHierarchy) go.wake();
        }

        internal static void request_scene(string name) { next_scene = name; }

        internal static bool is_building => building;

        /// <summary>One frame: Start, Update, coroutines, then a requested scene change.</summary>
        public static void frame(float delta)
        {
            frame_count++;
            Time.deltaTime = delta;
            Time.time += delta;
            frame_start?.Invoke();
            foreach (var mb in behaviours().Where(b => !b.started).ToList())
                if (mb.live) { mb.started = true; mb.send("Start"); }
            foreach (var mb in behaviours().ToList())
                if (mb.live && mb.started) mb.send("Update");
            foreach (var c in coroutines.ToList())
            {
                if (!coroutines.Contains(c)) continue;
                if (!c.owner.gameObject.activeInHierarchy || c.owner.gameObject.destroyed) { coroutines.Remove(c); continue; }
                if (c.last_step != frame_count && c.ready()) c.step(); // resumes a frame after it yielded
            }
            keys_down.Clear();
            foreach (var go in objects.Where(o => o.destroyed).ToList()) objects.Remove(go);
            if (next_scene != null)
            {
                var name = next_scene;
                next_scene = null;
                load(name);
            }
        }

        public static void key_down(KeyCode key) { keys_down.Add(key); }

        /// <summary>Sends a message (OnApplicationFocus, OnApplicationPause) to every live script.</summary>
        public static void broadcast(string message, params object[] args)
        {
            foreach (var mb in behaviours().ToList())
                if (mb.live) mb.send(message, args);
        }

        static IEnumerable<MonoBehaviour> behaviours()
        {
            foreach (var go in objects.ToList())
                foreach (var c in go.components.ToList())
                    if (c is MonoBehaviour mb) yield return mb;
        }

        internal static void register(GameObject go) { objects.Add(go); }
    }

    public class Object
    {
        string object_name = "";
        public virtual string name { get { return object_name; } set { object_name = value; } }

        public override string ToString() => name;

        public static T FindObjectOfType<T>() where T : class
        {
            foreach (var go in Runtime.objects)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is T t) return t;
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)clone(original);

        static Object clone(Object original)
        {
            var go = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            var copy = go.copy_tree(null, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component src) copy_fields(src, (Component)pair.Value, map);
            if (copy.activeInHierarchy) copy.wake();
            return original is GameObject ? copy : (Object)map[original];
        }

        // Copies a component's state, re-pointing references that lie inside the cloned tree, as
        // Unity does; game scripts keep only their serialized fields.
        static void copy_fields(Component src, Component dst, Dictionary<object, object> map)
        {
            bool engine = src.GetType().Assembly == typeof(Object).Assembly;
            for (var t = src.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (engine && (f.Name == "started" || f.Name == "awoken")) continue;
                    f.SetValue(dst, remap(f.GetValue(src), map));
                }
        }

        static object remap(object value, Dictionary<object, object> map)
        {
            if (value != null && map.TryGetValue(value, out var mapped)) return mapped;
            if (value is Array a && (a.GetType().GetElementType().IsSubclassOf(typeof(Object)) || a.GetType().GetElementType() == typeof(Object)))
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(remap(a.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal List<GameObject> children = new List<GameObject>();
        internal GameObject parent;
        internal bool destroyed;
        bool active = true;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, even outside a canvas, unlike Unity, where a
            // plain GameObject gets a Transform.
            transform = new RectTransform();
            transform.attach(this);
            components.Add(transform);
            Runtime.register(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (parent == null || parent.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            if (!value) foreach (var mb in behaviours_in_tree()) if (mb.live) mb.send("OnDisable");
            active = value;
            if (!value && was) Runtime.coroutines.RemoveAll(c => c.owner.gameObject.in_tree_of(this));
            if (value && activeInHierarchy && !Runtime.is_building) wake();
        }

        internal bool in_tree_of(GameObject root)
        {
            for (var g = this; g != null; g = g.parent) if (g == root) return true;
            return false;
        }

        List<MonoBehaviour> behaviours_in_tree()
        {
            var list = new List<MonoBehaviour>();
            foreach (var c in components) if (c is MonoBehaviour mb) list.Add(mb);
            foreach (var ch in children) if (ch.active) list.AddRange(ch.behaviours_in_tree());
            return list;
        }

        // Awake (first time) and OnEnable for every script of this now-active tree.
        internal void wake()
        {
            foreach (var c in components.ToList())
            {
                if (!activeInHierarchy) return;
                if (c is MonoBehaviour mb) mb.wake();
            }
            foreach (var ch in children.ToList()) if (ch.activeInHierarchy) ch.wake();
        }

        internal void destroy_now()
        {
            if (destroyed) return;
            // Destroying sends only OnDisable to the tree's scripts, and OnDestroy is never sent,
            // unlike Unity, which calls OnDestroy on each destroyed script.
            foreach (var mb in behaviours_in_tree()) if (mb.live) mb.send("OnDisable");
            foreach (var ch in children.ToList()) ch.destroy_now();
            destroyed = true;
            parent?.children.Remove(this);
            Runtime.coroutines.RemoveAll(c => c.owner.gameObject == this);
        }

        internal GameObject copy_tree(GameObject new_parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(new_parent == null ? name + "(Clone)" : name);
            copy.active = active;
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (var c in components)
                if (c != transform) map[c] = copy.add(c.GetType(), false);
            foreach (var ch in children) ch.copy_tree(copy, map).set_parent(copy);
            return copy;
        }

        internal void set_parent(GameObject p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type) => add(type, true);

        internal Component add(Type type, bool wake_now)
        {
            if (wake_now)
                foreach (var req in type.GetCustomAttributes<RequireComponent>(true))
                    if (GetComponent(req.m_Type0) == null) add(req.m_Type0, wake_now);
            var c = (Component)Activator.CreateInstance(type, true);
            c.attach(this);
            components.Add(c);
            if (wake_now && c is MonoBehaviour mb && activeInHierarchy && !Runtime.is_building) mb.wake();
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (var c in components) if (c is T t) return t;
            return null;
        }

        public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponentInChildren<T>() where T : class
        {
            if (!activeInHierarchy) return null;
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var ch in children)
            {
                var found = ch.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// Find compares the whole name and takes no path, unlike Unity, which walks the hierarchy
        /// when the name contains '/'.
        /// </summary>
        public static GameObject Find(string name) =>
            Runtime.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        GameObject owner;
        internal void attach(GameObject go) { owner = go; }
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public T GetComponent<T>() where T : class => owner.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool is_enabled = true;
        public bool enabled
        {
            get { return is_enabled; }
            set
            {
                if (is_enabled == value) return;
                is_enabled = value;
                if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy) mb.send(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal bool live => awoken && enabled && !gameObject.destroyed && gameObject.activeInHierarchy;

        internal void wake()
        {
            if (!awoken) { awoken = true; send("Awake"); }
            if (enabled && gameObject.activeInHierarchy) send("OnEnable");
        }

        // Finds a message method by name on the script's real type, as Unity does.
        internal void send(string message, params object[] args)
        {
            var type = GetType();
            if (!messages.TryGetValue((type, message), out var m))
            {
                for (var t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
                messages[(type, message)] = m;
            }
            if (m == null) return;
            object result;
            try { result = m.Invoke(this, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return; }
            if (result is IEnumerator routine) StartCoroutine(routine);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            Runtime.coroutines.Add(c);
            c.step();
            return c;
        }

        public void StopAllCoroutines() { Runtime.coroutines.RemoveAll(c => c.owner == this); }

        public void StopCoroutine(Coroutine routine) { Runtime.coroutines.Remove(routine); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waiting;
        float resume_at;
        internal bool finished;
        internal int last_step;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        internal bool ready()
        {
            switch (waiting)
            {
                case WaitForSeconds w: return Time.time >= resume_at;
                case WaitUntil u: return u.predicate();
                case AsyncOperation op: return op.isDone;
                case Coroutine c: return c.finished;
                default: return true;
            }
        }

        internal void step()
        {
            last_step = Runtime.frame_count;
            while (stack.Count > 0)
            {
                bool more;
                try { more = stack.Peek().MoveNext(); }
                catch (Exception e) { Debug.LogException(e); break; }
                if (!more) { stack.Pop(); continue; }
                waiting = stack.Peek().Current;
                if (waiting is IEnumerator nested) { stack.Push(nested); continue; }
                if (waiting is WaitForSeconds w) resume_at = Time.time + w.seconds;
                return;
            }
            finished = true;
            Runtime.coroutines.Remove(this);
        }
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitUntil
    {
        internal Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public class AsyncOperation
    {
        public virtual bool isDone { get; internal set; }
    }

    public class Transform : Component
    {
        /// <summary>
        /// There is one position with no parent space, so moving a parent leaves its children where
        /// they are, unlike Unity, where children follow their parent.
        /// </summary>
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Transform GetChild(int index) => gameObject.children[index].transform;
        /// <summary>
        /// worldPositionStays is ignored and no position changes, unlike Unity, which recomputes
        /// the local position when it is true.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays) { gameObject.set_parent(parent?.gameObject); }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            // The size is written straight into sizeDelta and the anchors are ignored; in Unity
            // the two agree only when the anchors coincide.
            sizeDelta = axis == Axis.Horizontal ? new Vector2(size, sizeDelta.y) : new Vector2(sizeDelta.x, size);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => (float)Math.Sqrt(sqrMagnitude);
        public Vector3 normalized
        {
            get { float m = magnitude; return m > 1e-5f ? this / m : zero; }
        }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        // Unity compares vectors approximately.
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && x == v.x && y == v.y && z == v.z;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var d = target - current;
            float dist = d.magnitude;
            if (dist <= maxDistanceDelta || dist == 0f) return target;
            return current + d / dist * maxDistanceDelta;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Quaternion
    {
        /// <summary>
        /// The struct holds no components, unlike Unity's identity, which is (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public static Color green => new Color(0f, 1f, 0f, 1f);
        public static Color white => new Color(1f, 1f, 1f, 1f);
        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static Color ColorHSV()
        {
            float h = (float)rng.NextDouble() * 6f, s = (float)rng.NextDouble(), v = (float)rng.NextDouble();
            float c = v * s, x = c * (1f - Math.Abs(h % 2f - 1f)), m = v - c;
            var (r, g, b) = h < 1 ? (c, x, 0f) : h < 2 ? (x, c, 0f) : h < 3 ? (0f, c, x) : h < 4 ? (0f, x, c) : h < 5 ? (x, 0f, c) : (c, 0f, x);
            return new Color(r + m, g + m, b + m, 1f);
        }
    }

    public static class Debug
    {
        static readonly bool show = Environment.GetEnvironmentVariable("UNITY_LOG") == "1";
        /// <summary>
        /// Messages print only when UNITY_LOG is "1" and go to standard error, while exceptions
        /// always print; Unity logs every message.
        /// </summary>
        public static void Log(object message) { if (show) Console.Error.WriteLine(message); }
        public static void LogException(Exception e) { Console.Error.WriteLine("exception: " + e); }
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// Read from APP_VERSION, else "1", unlike Unity, which returns the version set in the
        /// player settings.
        /// </summary>
        public static string version => Environment.GetEnvironmentVariable("APP_VERSION") ?? "1";
        /// <summary>
        /// Always false, unlike Unity, which gives true inside the Editor.
        /// </summary>
        public static bool isEditor => false;
        public static NetworkReachability internetReachability =>
            Runtime.net_on ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        /// <summary>
        /// Only prints the URL and opens nothing, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) { Runtime.output("open url: " + url); }
        /// <summary>
        /// Only prints "quit" and shuts nothing down, unlike Unity, which closes the player.
        /// </summary>
        public static void Quit() { Runtime.output("quit"); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Runtime.keys_down.Contains(key);
    }

    /// <summary>Kept in a file (PLAYERPREFS_FILE, default player.prefs) so a restart keeps the log-in.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string file => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "player.prefs";

        static Dictionary<string, string> all()
        {
            if (values != null) return values;
            values = new Dictionary<string, string>();
            if (File.Exists(file))
                foreach (var line in File.ReadAllLines(file))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                }
            return values;
        }

        static void save()
        {
            // Each SetString, SetInt and DeleteAll rewrites the whole file at once, unlike Unity,
            // which writes to disk on Save or on quitting.
            File.WriteAllLines(file, values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
        }

        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => all().TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) { all()[key] = value; save(); }
        public static int GetInt(string key) => GetInt(key, 0);
        /// <summary>
        /// GetInt parses the stored string, so a value saved with SetString("5") reads back as 5;
        /// Unity keeps the types apart and returns the default for a key of another type.
        /// </summary>
        public static int GetInt(string key, int defaultValue) => int.TryParse(GetString(key), out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        public static void DeleteAll() { all().Clear(); save(); }
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            // Prints the clip's name instead of playing a sound, and only while
            // AudioListener.volume is above 0.
            if (AudioListener.volume > 0f) Runtime.output("sound: " + clip?.name);
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Does nothing, unlike Unity, which sets the trigger on the controller; the Play and Stop
        /// calls of Animation and ParticleSystem below do nothing either.
        /// </summary>
        public void SetTrigger(string name) { }
    }

    public class Animation : Behaviour
    {
        public void Play() { }
        public void Stop() { }
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Stop() { }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
    }

    public class Material : Object
    {
        public Color color { get; set; }
        /// <summary>
        /// Only "_Color" is kept, as color, and any other property name is dropped, unlike Unity,
        /// which stores it on the material.
        /// </summary>
        public void SetColor(string name, Color value) { if (name == "_Color") color = value; }
    }

    public class Renderer : Component
    {
        public Material material { get; set; } = new Material();
    }

    /// <summary>Android's Java bridge: records each call made on it (the share intent can be read back).</summary>
    public class AndroidJavaObject
    {
        public static List<string> calls = new List<string>();
        readonly string class_name;

        /// <summary>
        /// No Java object is created and the arguments are dropped, unlike Unity, which calls the
        /// Java constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { class_name = className; }

        void record(string method, object[] args)
        {
            var line = class_name + "." + method + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject j ? j.class_name : a?.ToString())) + ")";
            calls.Add(line);
            Runtime.output("android: " + line);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            record(methodName, args);
            // Returns this same object when an AndroidJavaObject is asked for, else the type's
            // default, not the result of a Java method as in Unity.
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)this : default(T);
        }

        public void Call(string methodName, params object[] args) { record(methodName, args); }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            record(methodName, args);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(class_name + "." + methodName) : default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            // A string field gives back its own name, not the Java field's value as in Unity.
            if (typeof(T) == typeof(string)) return (T)(object)fieldName;
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(class_name + "." + fieldName) : default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
