// Stand-in for the Unity engine: the player loop. Not part of the engine's API: the host (host/) and the
// tests drive the game through it: run frames, load scenes (the host builds them), reset everything.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Coroutine keeps a stack of nested iterators and what it waits on, and Engine drives the game
    /// itself. Step advances the clock, calls Start, Update and LateUpdate by reflection, resumes
    /// due invokes and coroutines, steps physics, runs due destroys and then any requested scene
    /// load. Clone copies an object tree, remapping serialized fields that point into it so that
    /// they point at the copies.
    /// </summary>
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float m_seconds; public WaitForSeconds(float seconds) { m_seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        internal readonly string m_method;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal object m_wait;
        internal float m_resumeAt;
        internal bool m_stopped, m_done;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method) { m_owner = owner; m_method = method; m_stack.Push(routine); }
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; set; }
        /// <summary>
        /// Progress is only 0 or 1 here, unlike Unity, which reports loading progress in between;
        /// isDone can also be set here, while Unity's is read-only.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
    }

    public static class Engine
    {
        /// <summary>Seconds of game time one frame takes (before Time.timeScale).</summary>
        public static float FrameStep = 1f / 30f;
        /// <summary>Scene names by build index; index 0 is the first scene the host loads.</summary>
        public static readonly List<string> BuildScenes = new List<string>();
        /// <summary>Called with a scene's name to create its objects (the host's part).</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Every message the game logs, as the engine's console shows it.</summary>
        public static event Action<LogType, string> LogMessage;
        public static int FrameCount { get; private set; }

        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<Invocation> s_invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
        static string s_pendingScene;
        static AsyncOperation s_pendingOp;
        static int s_building;
        static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

        class Invocation { public MonoBehaviour target; public string method; public float at, rate; }

        internal static void Register(GameObject go) { s_objects.Add(go); }
        internal static IEnumerable<GameObject> SceneObjects() { return s_objects.Where(g => !g.m_destroyed && !g.m_prefabAsset).ToArray(); }

        internal static void Log(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            var handler = LogMessage;
            if (handler != null) handler(type, text);
        }

        /// <summary>Forgets every object, timer, coroutine, scene and time: a fresh engine (for tests).</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_objects) go.m_destroyed = true;
            foreach (GameObject go in s_objects) foreach (Component c in go.m_components) c.m_destroyed = true;
            s_objects.Clear(); s_coroutines.Clear(); s_invokes.Clear(); s_destroyQueue.Clear();
            s_pendingScene = null; s_pendingOp = null; s_building = 0; FrameCount = 0;
            Time.Reset();
            Application.loadedLevelName = ""; Application.loadedLevel = -1;
            Resources.ClearCache();
            Input.Reset();
            Physics.Reset();
        }

        // ---------------- scenes ----------------

        /// <summary>Loads a scene now: destroys what is not kept, then has the host build it and wakes its objects.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null && !g.m_keepOnLoad).ToList())
                DestroyNow(go);
            s_coroutines.RemoveAll(c => c.m_owner == null);
            int index = BuildScenes.IndexOf(name);
            Application.loadedLevelName = name;
            Application.loadedLevel = index;
            Log(LogType.Log, "Loading scene '" + name + "' (build index " + index + ")");
            var before = new HashSet<GameObject>(s_objects);
            s_building++;
            try { if (SceneBuilder != null) SceneBuilder(name); }
            finally { s_building--; }
            List<GameObject> created = s_objects.Where(g => !before.Contains(g) && !g.m_destroyed && !g.m_prefabAsset).ToList();
            // Every Awake of the new scene runs before any OnEnable, whereas Unity calls each
            // script's OnEnable right after its Awake.
            foreach (GameObject go in created)
                foreach (Component c in go.m_components.ToArray())
                    if (c is Behaviour b && go.activeInHierarchy) Awake(b);
            foreach (GameObject go in created)
                foreach (Component c in go.m_components.ToArray())
                    if (c is Behaviour b && go.activeInHierarchy && b.enabled) CallOnEnable(b);
        }

        internal static AsyncOperation RequestLoad(string name)
        {
            if (!BuildScenes.Contains(name)) { Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings."); return new AsyncOperation(); }
            s_pendingScene = name;
            s_pendingOp = new AsyncOperation();
            return s_pendingOp;
        }

        // ---------------- the frame ----------------

        /// <summary>Runs one frame: Start, Update, coroutines, invokes, LateUpdate, triggers, end of frame, destroys, scene load.</summary>
        public static void Step()
        {
            FrameCount++;
            Time.Advance(FrameStep);
            foreach (Behaviour b in LiveBehaviours()) if (!b.m_started && b.isActiveAndEnabled) CallStart(b);
            foreach (Behaviour b in LiveBehaviours()) if (b.m_started && b.isActiveAndEnabled) Call(b, "Update");
            RunInvokes();
            RunCoroutines(false);
            foreach (Behaviour b in LiveBehaviours()) if (b.m_started && b.isActiveAndEnabled) Call(b, "LateUpdate");
            // Physics runs once per frame after LateUpdate here; Unity steps physics at fixed
            // intervals before Update.
            Physics.Step();
            RunCoroutines(true);
            RunDestroyQueue();
            // A requested load finishes at the end of the frame it was asked for, so its operation
            // is never seen part-way, unlike Unity's asynchronous loads, which can take several
            // frames.
            if (s_pendingScene != null)
            {
                string scene = s_pendingScene; AsyncOperation op = s_pendingOp;
                s_pendingScene = null; s_pendingOp = null;
                LoadScene(scene);
                op.isDone = true;
            }
        }

        /// <summary>Runs frames until the given game time has passed.</summary>
        public static void RunFor(float seconds) { float end = Time.time + seconds; while (Time.time < end) Step(); }
        public static void Run(int frames) { for (int i = 0; i < frames; i++) Step(); }

        /// <summary>Sends OnApplicationQuit to every live object, as the engine does when the player quits.</summary>
        public static void Quit()
        {
            foreach (Behaviour b in LiveBehaviours()) Call(b, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        static List<Behaviour> LiveBehaviours()
        {
            var list = new List<Behaviour>();
            foreach (GameObject go in s_objects.ToArray())
                if (!go.m_destroyed && !go.m_prefabAsset && go.activeInHierarchy)
                    foreach (Component c in go.m_components.ToArray())
                        if (c is Behaviour b && !b.m_destroyed) list.Add(b);
            return list;
        }

        // ---------------- callbacks ----------------

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "::" + name;
            MethodInfo m;
            if (s_methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod)
                     .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                if (m != null) break;
            }
            s_methods[key] = m;
            return m;
        }

        internal static bool Call(Component target, string name, object arg = null)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return false;
            Invoke(target, m, arg);
            return true;
        }

        static object Invoke(Component target, MethodInfo m, object arg)
        {
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                object result = m.Invoke(target, ps.Length == 0 ? null : new[] { Coerce(arg, ps[0].ParameterType) });
                if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine, m.Name);
                return result;
            }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { LogException(e); }
            return null;
        }

        static object Coerce(object arg, Type type)
        {
            if (arg == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(arg)) return arg;
            if (type.IsEnum) return Enum.ToObject(type, arg);
            if (arg is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return Convert.ChangeType(arg, type);
            return arg;
        }

        internal static void LogException(Exception e)
        {
            Log(LogType.Exception, e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        static void Awake(Behaviour b)
        {
            if (b.m_awoken) return;
            b.m_awoken = true;
            Call(b, "Awake");
        }
        static void CallOnEnable(Behaviour b)
        {
            if (b.m_onEnableCalled) return;
            b.m_onEnableCalled = true;
            Call(b, "OnEnable");
        }
        static void CallStart(Behaviour b)
        {
            b.m_started = true;
            Call(b, "Start");
        }

        internal static void ComponentAdded(Component c)
        {
            GameObject go = c.gameObject;
            if (s_building > 0 || go.m_prefabAsset || !go.activeInHierarchy || !(c is Behaviour b)) return;
            Awake(b);
            if (b.enabled && !b.m_destroyed) CallOnEnable(b);
        }

        internal static void Enable(Behaviour b)
        {
            if (s_building > 0) return;
            Awake(b);
            CallOnEnable(b);
        }
        internal static void Disable(Behaviour b)
        {
            if (!b.m_onEnableCalled) return;
            b.m_onEnableCalled = false;
            Call(b, "OnDisable");
        }

        /// <summary>After an object's activeSelf or parent changed: wakes or disables what changed state below it.</summary>
        internal static void ActiveChanged(GameObject root, bool wasActive)
        {
            bool now = root.activeInHierarchy;
            if (now == wasActive || s_building > 0 || root.m_prefabAsset) return;
            foreach (Transform t in root.transform.SelfAndDescendants())
            {
                GameObject go = t.gameObject;
                if (now && !go.activeInHierarchy) continue;
                foreach (Component c in go.m_components.ToArray())
                {
                    if (!(c is Behaviour b) || b.m_destroyed) continue;
                    if (now) { Awake(b); if (b.enabled) CallOnEnable(b); }
                    else
                    {
                        Disable(b);
                        if (b is MonoBehaviour mb) StopCoroutines(mb, null);
                    }
                }
            }
        }

        /// <summary>Calls the named method on every script of the given objects (SendMessage and its kin).</summary>
        internal static void Deliver(IList<GameObject> targets, string method, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject go in targets)
            {
                if (go.m_destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.m_components.ToArray())
                {
                    if (!(c is MonoBehaviour) || c.m_destroyed) continue;
                    MethodInfo m = FindMethod(c.GetType(), method);
                    if (m == null) continue;
                    received = true;
                    Invoke(c, m, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        internal static Type FindType(string name)
        {
            return typeof(Engine).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
        }

        // ---------------- coroutines and invokes ----------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            var co = new Coroutine(owner, routine, method);
            s_coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string method)
        {
            foreach (Coroutine co in s_coroutines)
                if (co.m_owner == owner && (method == null || co.m_method == method)) co.m_stopped = true;
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.m_wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is WaitForSeconds) return Time.time >= co.m_resumeAt;
            if (w is AsyncOperation op) return op.isDone;
            if (w is WWW www) return www.isDone;
            if (w is Coroutine other) return other.m_done;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co.m_stopped || co.m_done || co.m_owner == null) { co.m_done = true; continue; }
                if (!co.m_owner.gameObject.activeInHierarchy) continue;
                if (Ready(co, endOfFrame)) Advance(co);
            }
            s_coroutines.RemoveAll(c => c.m_done || c.m_stopped || c.m_owner == null);
        }

        static void Advance(Coroutine co)
        {
            while (co.m_stack.Count > 0)
            {
                IEnumerator top = co.m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { LogException(e); co.m_done = true; return; }
                if (!more) { co.m_stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.m_stack.Push(nested); continue; }
                co.m_wait = y;
                if (y is WaitForSeconds ws) co.m_resumeAt = Time.time + ws.m_seconds;
                return;
            }
            co.m_done = true;
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float rate)
        {
            s_invokes.Add(new Invocation { target = target, method = method, at = Time.time + time, rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            s_invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return s_invokes.Any(i => i.target == (object)target && (method == null || i.method == method));
        }
        static void RunInvokes()
        {
            foreach (Invocation inv in s_invokes.ToArray())
            {
                if (!s_invokes.Contains(inv)) continue;
                if (inv.target == null) { s_invokes.Remove(inv); continue; }
                if (Time.time < inv.at || !inv.target.gameObject.activeInHierarchy) continue;
                if (inv.rate >= 0f) inv.at += Math.Max(inv.rate, 0.0001f); else s_invokes.Remove(inv);
                if (!Call(inv.target, inv.method)) Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
            }
        }

        // ---------------- destroy ----------------

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }
        static void RunDestroyQueue()
        {
            foreach (var entry in s_destroyQueue.ToArray())
            {
                if (entry.Value > Time.time) continue;
                s_destroyQueue.Remove(entry);
                DestroyNow(entry.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                List<Transform> tree = go.transform.SelfAndDescendants().ToList();
                foreach (Transform t in tree)
                    foreach (Component c in t.gameObject.m_components.ToArray()) DestroyComponent(c, t.gameObject.activeInHierarchy);
                if (go.transform.parent != null) go.transform.parent.m_children.Remove(go.transform);
                foreach (Transform t in tree) { t.gameObject.m_destroyed = true; s_objects.Remove(t.gameObject); }
            }
            else if (obj is Component c && !(c is Transform))
            {
                DestroyComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.RemoveComponent(c);
            }
            else obj.m_destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c.m_destroyed) return;
            if (c is Behaviour b && !c.gameObject.m_prefabAsset)
            {
                if (active && b.enabled) Disable(b);
                if (b.m_awoken) Call(b, "OnDestroy");
                if (b is MonoBehaviour mb) { StopCoroutines(mb, null); CancelInvoke(mb, null); }
            }
            c.m_destroyed = true;
        }

        // ---------------- instantiate ----------------

        /// <summary>Copies an object tree with its components' serialized fields; references into the tree point at the copies.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            s_building++;
            GameObject copy;
            try { copy = CopyTree(source, null, map); }
            finally { s_building--; }
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (copy.activeInHierarchy)
            {
                foreach (Transform t in copy.transform.SelfAndDescendants())
                    if (t.gameObject.activeInHierarchy)
                        foreach (Component c in t.gameObject.m_components.ToArray())
                            if (c is Behaviour b) { Awake(b); if (b.enabled && !b.m_destroyed) CallOnEnable(b); }
            }
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.m_activeSelf = source.m_activeSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                Component nc = go.AddComponentQuiet(c.GetType());
                if (c is Behaviour b) ((Behaviour)nc).enabled = b.enabled;
                map[c] = nc;
            }
            foreach (Transform child in source.transform.m_children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly)
                        yield return f;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object o) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || type.IsValueType) return value;
            if (value is Array arr)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                object copy = Activator.CreateInstance(type);
                CopyFields(value, copy, map);
                return copy;
            }
            // Values of any other type, such as a dictionary or a class without the Serializable
            // attribute, are shared by reference with the copy; Unity does not serialize those, so
            // its clone keeps the field's initial value.
            return value;
        }
    }
}
