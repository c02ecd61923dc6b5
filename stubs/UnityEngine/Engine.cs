// Stand-in for the Unity engine's player loop, as a host-facing API: the host (the example or a test) calls
// Engine.RunFrame(dt) once a frame. Awake/OnEnable run when a component is added or activated, Start before
// its first Update, then Update and LateUpdate on active and enabled behaviours, invokes, coroutines, the
// tick hooks (tweens), end-of-frame coroutines, and the deferred destroys.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

        class Invocation { public MonoBehaviour owner; public string method; public float time; }
        static readonly List<Invocation> s_Invokes = new List<Invocation>();

        /// <summary>Called once a frame after the coroutines, with the frame's delta time (DOTween uses it).</summary>
        public static event Action<float> onTick;
        /// <summary>Called by Reset, for the stand-ins that keep state of their own.</summary>
        public static event Action onReset;

        public static void RunFrame(float dt)
        {
            Time.Advance(dt);
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Started && Live(mb))
                {
                    mb.m_Started = true;
                    Call(mb, "Start", null);
                }
            }
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (Live(mb)) Call(mb, "Update", null);
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (Live(mb)) Call(mb, "LateUpdate", null);
            foreach (Invocation inv in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(inv) || Time.time < inv.time) continue;
                if (inv.owner.m_Destroyed) { s_Invokes.Remove(inv); continue; }
                s_Invokes.Remove(inv);
                Call(inv.owner, inv.method, null);
            }
            // Coroutines resume here, after LateUpdate, while Unity resumes those waiting on yield
            // null or on a delay between Update and LateUpdate.
            RunCoroutines(false);
            if (onTick != null) onTick(Time.deltaTime);
            RunCoroutines(true);
            foreach (var d in s_Destroys.ToArray())
            {
                if (d.Value > Time.time) continue;
                s_Destroys.Remove(d);
                DestroyNow(d.Key);
            }
            Input.EndFrame();
        }

        static bool Live(MonoBehaviour mb) { return !mb.m_Destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                foreach (Coroutine co in mb.m_Coroutines.ToArray())
                    if (!mb.m_Destroyed && co.Ready(endOfFrame)) co.Step();
        }

        /// <summary>Destroys every object and clears time, input, resources and the other stand-ins' state.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray())
                if (go.transform == null || go.transform.parent == null) DestroyNow(go);
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_Destroys.Clear();
            s_Invokes.Clear();
            Time.Reset();
            Input.Reset();
            Resources.Clear();
            if (onReset != null) onReset();
        }

        internal static void Register(GameObject go) { s_Objects.Add(go); }
        internal static IEnumerable<GameObject> AllGameObjects() { return s_Objects.ToArray(); }

        internal static void Awaken(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            s_Behaviours.Add(mb);
            if (!mb.gameObject.activeInHierarchy) return;
            mb.m_Awoken = true;
            Call(mb, "Awake", null);
            if (mb.enabled && !mb.m_Destroyed) Call(mb, "OnEnable", null);
        }

        internal static List<KeyValuePair<GameObject, bool>> ActiveStates(Transform root)
        {
            var list = new List<KeyValuePair<GameObject, bool>>();
            Collect(root, list);
            return list;
        }
        static void Collect(Transform t, List<KeyValuePair<GameObject, bool>> list)
        {
            list.Add(new KeyValuePair<GameObject, bool>(t.gameObject, t.gameObject.activeInHierarchy));
            foreach (Transform c in t.m_Children) Collect(c, list);
        }

        internal static void ApplyActiveChanges(List<KeyValuePair<GameObject, bool>> before)
        {
            foreach (var kv in before)
            {
                bool now = kv.Key.activeInHierarchy;
                if (now == kv.Value) continue;
                foreach (Component c in kv.Key.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.m_Destroyed) continue;
                    if (now)
                    {
                        if (!mb.m_Awoken) { mb.m_Awoken = true; Call(mb, "Awake", null); }
                        if (mb.enabled) Call(mb, "OnEnable", null);
                    }
                    else
                    {
                        if (mb.enabled && mb.m_Awoken) Call(mb, "OnDisable", null);
                        mb.StopAllCoroutines();
                    }
                }
            }
        }

        internal static void DestroyLater(Object obj, float t)
        {
            if (obj != null) s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.m_Children.ToArray()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (Component c in go.m_Components.ToArray()) DestroyComponent(c, active);
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                go.m_Destroyed = true;
                s_Objects.Remove(go);
                return;
            }
            Component comp = obj as Component;
            if (comp is Transform) { DestroyNow(comp.gameObject); return; }
            if (comp != null)
            {
                DestroyComponent(comp, comp.gameObject.activeInHierarchy);
                comp.gameObject.m_Components.Remove(comp);
                return;
            }
            obj.m_Destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (active && mb.enabled && mb.m_Awoken) Call(mb, "OnDisable", null);
                if (mb.m_Awoken) Call(mb, "OnDestroy", null);
                mb.StopAllCoroutines();
                CancelInvoke(mb, null);
                s_Behaviours.Remove(mb);
            }
            c.m_Destroyed = true;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo m;
            if (s_Methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
            s_Methods[key] = m;
            return m;
        }

        // Calls a message by name, as Unity does; an IEnumerator result runs as a coroutine.
        internal static bool Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
            object ret;
            try
            {
                ret = m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return true;
            }
            System.Collections.IEnumerator routine = ret as System.Collections.IEnumerator;
            if (routine != null) mb.StartCoroutine(routine);
            return true;
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time)
        {
            s_Invokes.Add(new Invocation { owner = mb, method = method, time = Time.time + time });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            s_Invokes.RemoveAll(i => i.owner == mb && (method == null || i.method == method));
        }
    }

    // Instantiate: copies a hierarchy with its components. As in Unity, the serialized fields (public or
    // [SerializeField], and the engine's own state) are copied, lists and arrays as new ones; references to
    // objects inside the copied hierarchy point into the copy.
    static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldStays, KeyValuePair<Vector3, Quaternion>? place)
        {
            GameObject srcRoot = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(srcRoot.transform, null, map);
            root.name = srcRoot.name + "(Clone)";
            foreach (var kv in map)
                if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map);
                else if (kv.Key is RectTransform) CopyFields(kv.Key, kv.Value, map);
            if (parent != null) root.transform.SetParent(parent, worldStays);
            if (place.HasValue)
            {
                root.transform.position = place.Value.Key;
                root.transform.rotation = place.Value.Value;
            }
            var before = Engine.ActiveStates(root.transform);
            foreach (var kv in before)
                foreach (Component c in kv.Key.m_Components.ToArray())
                    if (!(c is Transform)) Engine.Awaken(c);
            return (Object)map[original];
        }

        static GameObject CopyTree(Transform src, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.gameObject.name, src.gameObject.activeSelf);
            map[src.gameObject] = go;
            go.tag = src.gameObject.tag;
            go.layer = src.gameObject.layer;
            foreach (Component c in src.gameObject.m_Components)
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                go.m_Components.Add(copy);
                map[c] = copy;
                if (c is Transform)
                {
                    go.m_Transform = (Transform)copy;
                    go.m_Transform.CopyLocal((Transform)c);
                }
            }
            if (parent != null)
            {
                go.m_Transform.m_Parent = parent;
                parent.m_Children.Add(go.m_Transform);
            }
            foreach (Transform child in src.m_Children) CopyTree(child, go.m_Transform, map);
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Cloner).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!engine && !Serializable(f.FieldType)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsValueType) return t.Namespace == "UnityEngine" || (t.Attributes & TypeAttributes.Serializable) != 0;
            return (t.Attributes & TypeAttributes.Serializable) != 0;
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object mapped;
            if ((v is Object) && map.TryGetValue(v, out mapped)) return mapped;
            // A UnityEvent field becomes a new, empty event of the same type, so its listeners are
            // dropped. Unity's Instantiate copies the persistent (serialized) listeners along with
            // the rest of the object.
            if (v is Events.UnityEventBase) return Activator.CreateInstance(v.GetType());
            if (v is Array)
            {
                Array a = (Array)v, b = Array.CreateInstance(v.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map), i);
                return b;
            }
            if (v is System.Collections.IList && v.GetType().IsGenericType)
            {
                var list = (System.Collections.IList)Activator.CreateInstance(v.GetType());
                foreach (object e in (System.Collections.IList)v) list.Add(CopyValue(e, map));
                return list;
            }
            return v;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        /// <summary>
        /// This advances by the host's dt, like time, rather than by the wall clock as in Unity, so
        /// a frame run with a dt of zero leaves it unchanged.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            // deltaTime is exactly the host's dt. Unity scales it by timeScale and clamps it by
            // maximumDeltaTime, but this stub has neither.
            deltaTime = dt;
            time += dt;
            realtimeSinceStartup += dt;
        }
        internal static void Reset()
        {
            deltaTime = time = realtimeSinceStartup = 0;
            frameCount = 0;
        }
    }

    /// <summary>
    /// Only a few of Unity's key codes are declared, so any other key has no name here.
    /// </summary>
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, D = 100, S = 115, W = 119,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    // The host sets the pointer and the keys before a frame; "Down" and "Up" hold for that one frame.
    public static class Input
    {
        static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>(), s_Last = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        public static void SetKey(KeyCode key, bool down) { if (down) s_Keys.Add(key); else s_Keys.Remove(key); }
        public static void SetMouseButton(int button, bool down) { SetKey(KeyCode.Mouse0 + button, down); }

        public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key) && !s_Last.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

        internal static void EndFrame() { s_Last.Clear(); s_Last.UnionWith(s_Keys); }
        internal static void Reset() { s_Keys.Clear(); s_Last.Clear(); mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        /// <summary>
        /// These are plain writable fields with fixed values. In Unity, Screen.width and
        /// Screen.height are read-only properties that report the actual window size.
        /// </summary>
        public static int width = 720;
        public static int height = 1280;
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Application
    {
        /// <summary>
        /// Every path is fixed beneath the current directory. In Unity, persistentDataPath is a
        /// per-platform user data folder instead.
        /// </summary>
        public static string dataPath = System.IO.Path.Combine(Environment.CurrentDirectory, "Assets");
        public static string persistentDataPath = System.IO.Path.Combine(Environment.CurrentDirectory, "persistent");
        public static string streamingAssetsPath = System.IO.Path.Combine(Environment.CurrentDirectory, "Assets", "StreamingAssets");
        /// <summary>Set by Quit; the host's frame loop stops on it.</summary>
        public static bool isQuitRequested;
        /// <summary>
        /// This only raises the flag, and nothing stops until the host's loop checks it. A Unity
        /// player shuts down instead, and the editor ignores Quit.
        /// </summary>
        public static void Quit() { isQuitRequested = true; }

        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void Log(string message, LogType type)
        {
            // The stack trace handed to listeners is always empty, where Unity passes the logged
            // message's trace.
            if (logMessageReceived != null) logMessageReceived(message, "", type);
        }
    }

    // Load returns what the host registered under that path (the assets a Unity build would hold), a placeholder
    // Sprite for an image file under Application.dataPath/Resources, or null.
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

        public static void Register(string path, Object asset) { s_Assets[path] = asset; }
        internal static void Clear() { s_Assets.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            Object asset;
            if (s_Assets.TryGetValue(path, out asset) && type.IsInstanceOfType(asset)) return asset;
            // An image under the project's Resources folder gives a blank placeholder Sprite of its name.
            foreach (string ext in new[] { ".png", ".jpg" })
                if (type == typeof(Sprite) && System.IO.File.Exists(Application.dataPath + "/Resources/" + path + ext))
                {
                    Register(path, asset = new Sprite { name = System.IO.Path.GetFileName(path) });
                    return asset;
                }
            return null;
        }
    }

    public static class Debug
    {
        static void Write(object message, LogType type)
        {
            string s = message == null ? "Null" : message.ToString();
            Console.WriteLine((type == LogType.Log ? "" : type + ": ") + s);
            Application.Log(s, type);
        }
        public static void Log(object message) { Write(message, LogType.Log); }
        /// <summary>
        /// The context object is ignored. Unity uses it to highlight that object when the Console
        /// entry is selected.
        /// </summary>
        public static void Log(object message, Object context) { Write(message, LogType.Log); }
        public static void LogError(object message) { Write(message, LogType.Error); }
        /// <summary>
        /// As with Log, the context argument is ignored here.
        /// </summary>
        public static void LogError(object message, Object context) { Write(message, LogType.Error); }
        public static void LogException(Exception e) { Write(e, LogType.Exception); }
    }
}
