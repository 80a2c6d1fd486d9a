// Stand-in for UnityEngine (Unity engine): the player loop (EngineLoop, stand-in only), messages
// found by reflection, coroutines and yield instructions, Invoke, Time, Debug, Application, Screen,
// AsyncOperation and SceneManagement.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // Unity messages of one type, found by name (any access, walking base types). Reset is never one.
    internal sealed class Messages
    {
        static readonly Dictionary<Type, Messages> cache = new Dictionary<Type, Messages>();
        public MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit;

        internal static Messages Of(Type t)
        {
            if (cache.TryGetValue(t, out Messages m)) return m;
            return cache[t] = new Messages
            {
                Awake = Find(t, "Awake"), OnEnable = Find(t, "OnEnable"), Start = Find(t, "Start"), Update = Find(t, "Update"),
                FixedUpdate = Find(t, "FixedUpdate"), LateUpdate = Find(t, "LateUpdate"), OnDisable = Find(t, "OnDisable"),
                OnDestroy = Find(t, "OnDestroy"), OnApplicationQuit = Find(t, "OnApplicationQuit"),
            };
        }

        internal static MethodInfo Find(Type t, string name)
        {
            for (; t != null && t != typeof(Object); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) return m;
            }
            return null;
        }
    }

    public static partial class EngineLoop
    {
        public static float FixedStep = 0.02f;

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Behaviour> live = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> pendingLoads = new List<(string, LoadSceneMode, AsyncOperation)>();

        internal sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public bool cancelled;
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static void Start(string firstScene) { LoadNow(firstScene, LoadSceneMode.Single); }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FixedStep - 1e-3);
            for (int i = 0; i < frames; i++) Step(FixedStep);
        }

        // One frame: scene loads asked for earlier, Start, Update, coroutines, Invoke, FixedUpdate,
        // LateUpdate, then the destroys of this frame.
        public static void Step(float dt)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.m_Unscaled += dt;
            Time.m_Time += Time.deltaTime;

            foreach (var load in pendingLoads.ToArray())
            {
                pendingLoads.Remove(load);
                LoadNow(load.name, load.mode);
                load.op.m_Progress = 1;
                load.op.m_Done = true;
            }

            int n = live.Count;
            for (int i = 0; i < n; i++)
            {
                Behaviour b = live[i];
                if (b.m_Running && !b.m_Started)
                {
                    b.m_Started = true;
                    MethodInfo start = b.m_Msgs.Start;
                    if (start != null && typeof(IEnumerator).IsAssignableFrom(start.ReturnType))
                    {
                        try { ((MonoBehaviour)b).StartCoroutine((IEnumerator)start.Invoke(b, null)); }
                        catch (Exception e) { Debug.LogException(e is TargetInvocationException t ? t.InnerException : e); }
                    }
                    else Call(b, start);
                }
            }
            Pass(m => m.Update);

            n = coroutines.Count;
            for (int i = 0; i < n; i++)
            {
                Coroutine c = coroutines[i];
                if (c.m_Done) continue;
                if (Object.IsNull(c.m_Owner) || !c.m_Owner.m_GameObject.Live) c.m_Done = true;
                else if (Ready(c)) Resume(c);
            }
            coroutines.RemoveAll(c => c.m_Done);

            n = invokes.Count;
            for (int i = 0; i < n; i++)
            {
                Invocation inv = invokes[i];
                if (inv.cancelled || Time.time < inv.due) continue;
                if (Object.IsNull(inv.owner)) { inv.cancelled = true; continue; }
                inv.cancelled = true;
                MethodInfo m = Messages.Find(inv.owner.GetType(), inv.method);
                if (m == null) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                else Call(inv.owner, m);
            }
            invokes.RemoveAll(i => i.cancelled);

            // FixedUpdate runs exactly once per Step, after Update, coroutines and Invoke,
            // whatever dt is. Unity runs it zero or more times per frame from the fixed time step,
            // and before Update.
            Pass(m => m.FixedUpdate);
            Pass(m => m.LateUpdate);

            while (pendingDestroy.Count > 0)
            {
                Object o = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                Object.DestroyImmediate(o);
            }
            live.RemoveAll(b => b.m_Destroyed);
        }

        static void Pass(Func<Messages, MethodInfo> which)
        {
            int n = live.Count;
            for (int i = 0; i < n; i++)
            {
                Behaviour b = live[i];
                if (b.m_Started && b.m_Running)
                {
                    MethodInfo m = which(b.m_Msgs);
                    if (m != null) Call(b, m);
                }
            }
        }

        // OnApplicationQuit to all behaviours of active objects, then every object is destroyed.
        public static void Quit()
        {
            foreach (Behaviour b in live.ToArray())
            {
                if (!b.m_Destroyed && b.m_GameObject.Live) Call(b, b.m_Msgs.OnApplicationQuit);
            }
            foreach (Transform r in roots.ToArray()) DestroyNow(r.m_GameObject);
            pendingDestroy.Clear();
            live.RemoveAll(b => b.m_Destroyed);
        }

        // Scene roots incl. DontDestroyOnLoad ones, in order.
        public static List<GameObject> RootObjects()
        {
            var list = new List<GameObject>();
            foreach (Transform t in roots) list.Add(t.m_GameObject);
            return list;
        }

        internal static AsyncOperation RequestLoad(string name, LoadSceneMode mode)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            var op = new AsyncOperation();
            pendingLoads.Add((name, mode, op));
            return op;
        }

        // Single: every root object not marked DontDestroyOnLoad is destroyed, then the scene is built.
        static void LoadNow(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (Transform r in roots.ToArray()) if (!r.m_GameObject.m_DontDestroy) DestroyNow(r.m_GameObject);
            }
            try { scenes[name](); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static void Call(Object target, MethodInfo m)
        {
            if (m == null) return;
            try { m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static void Register(Behaviour b)
        {
            b.m_Msgs = Messages.Of(b.GetType());
            live.Add(b);
        }

        // Awake on first activation, then OnEnable when enabled.
        internal static void Activate(Behaviour b)
        {
            if (b.m_Destroyed) return;
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                Call(b, b.m_Msgs.Awake);
            }
            if (b.enabled && !b.m_Running && !b.m_Destroyed && b.m_GameObject.Live)
            {
                b.m_Running = true;
                Call(b, b.m_Msgs.OnEnable);
            }
        }

        // OnDisable; an inactive object's coroutines stop, a disabled behaviour's do not.
        internal static void Deactivate(Behaviour b, bool objectInactive)
        {
            if (b.m_Running)
            {
                b.m_Running = false;
                Call(b, b.m_Msgs.OnDisable);
            }
            if (objectInactive && b is MonoBehaviour mb) mb.StopAllCoroutines();
        }

        // An object became active or inactive in the scene: its subtree gets the messages.
        internal static void Activation(GameObject go, bool active)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (go.Live != active) return;
                if (c is Behaviour b && b.m_Msgs != null)
                {
                    if (active) Activate(b); else Deactivate(b, true);
                }
            }
            foreach (Transform t in go.m_Transform.m_Children.ToArray())
            {
                if (t.m_GameObject.m_Active && ReferenceEquals(t.m_Parent, go.m_Transform)) Activation(t.m_GameObject, active);
            }
        }

        internal static void DestroyNow(GameObject go)
        {
            if (go.m_Destroyed) return;
            var all = new List<Transform>(Walk(go.m_Transform, true));
            if (go.Live)
            {
                foreach (Transform t in all)
                    foreach (Component c in t.m_GameObject.m_Components.ToArray())
                        if (c is Behaviour b && b.m_Msgs != null) Deactivate(b, true);
            }
            foreach (Transform t in all)
                foreach (Component c in t.m_GameObject.m_Components.ToArray())
                    if (c is Behaviour b && b.m_Msgs != null && b.m_Awoken && !b.m_Destroyed) Call(b, b.m_Msgs.OnDestroy);
            go.m_Transform.Attach(null);
            go.m_Asset = true;
            roots.Remove(go.m_Transform);
            foreach (Transform t in all)
            {
                t.m_GameObject.m_Destroyed = true;
                foreach (Component c in t.m_GameObject.m_Components) Kill(c);
            }
        }

        internal static void DestroyComponentNow(Component c)
        {
            if (c is Behaviour b && b.m_Msgs != null)
            {
                Deactivate(b, true);
                if (b.m_Awoken) Call(b, b.m_Msgs.OnDestroy);
            }
            c.m_GameObject.m_Components.Remove(c);
            Kill(c);
        }

        static void Kill(Component c)
        {
            c.m_Destroyed = true;
            if (c is Behaviour b) b.m_Running = false;
            if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.CancelInvoke(); }
        }

        // Pre-order walk of a subtree; inactive objects (and what is under them) skipped unless
        // asked, the start object too unless self (GetComponent*InChildren always search it).
        internal static IEnumerable<Transform> Walk(Transform t, bool includeInactive, bool self = false)
        {
            if (!includeInactive && !self && !t.m_GameObject.activeInHierarchy) yield break;
            yield return t;
            foreach (Transform c in t.m_Children.ToArray())
                foreach (Transform d in Walk(c, includeInactive)) yield return d;
        }

        // --- coroutines ---
        internal static void Resume(Coroutine c)
        {
            while (!c.m_Done)
            {
                if (c.m_Stack.Count == 0) { c.m_Done = true; return; }
                IEnumerator e = c.m_Stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); c.m_Done = true; return; }
                if (!more) { c.m_Stack.Pop(); continue; }
                object y = e.Current;
                if (y is IEnumerator inner) { c.m_Stack.Push(inner); continue; }
                c.m_Wait = y;
                c.m_Frame = Time.frameCount;
                return;
            }
        }

        // Never resumed in the frame it yielded; null, WaitForFixedUpdate etc. = next frame.
        static bool Ready(Coroutine c)
        {
            if (Time.frameCount <= c.m_Frame) return false;
            switch (c.m_Wait)
            {
                case AsyncOperation op: return op.isDone;
                case WWW www: return www.isDone;
                case Coroutine other: return other.m_Done;
                // Any other yielded value, WaitForFixedUpdate included, resumes in the coroutine
                // pass of the next Step. In Unity, WaitForFixedUpdate resumes after the next
                // FixedUpdate.
                default: return true;
            }
        }
    }

    public partial class YieldInstruction { }

    public sealed partial class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal object m_Wait;
        internal int m_Frame;
    }

    public sealed partial class WaitForFixedUpdate : YieldInstruction { }

    public partial class AsyncOperation : YieldInstruction
    {
        internal bool m_Done;
        /// <summary>
        /// Progress stays 0 until the load at the start of the next Step sets it straight to 1.
        /// Unity reports values between while a scene loads.
        /// </summary>
        internal float m_Progress;
        public virtual bool isDone => m_Done;
        public virtual float progress => m_Progress;
    }

    // Simulated clock: EngineLoop.Step advances it (kept in double, read as float).
    public static partial class Time
    {
        internal static double m_Time, m_Unscaled;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time => (float)m_Time;
        public static float unscaledTime => (float)m_Unscaled;
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static partial class Debug
    {
        /// <summary>
        /// Messages are written to the console with a level prefix instead of Unity's log. A null
        /// message prints Null, as in Unity.
        /// </summary>
        public static void Log(object message) => Console.WriteLine("[Log] " + (message ?? "Null"));
        public static void LogWarning(object message) => Console.WriteLine("[Warning] " + (message ?? "Null"));
        public static void LogError(object message) => Console.WriteLine("[Error] " + (message ?? "Null"));
        public static void LogException(Exception exception) => Console.WriteLine("[Exception] " + exception);
    }

    public static partial class Application
    {
        static string Base => AppContext.BaseDirectory.TrimEnd('/', '\\');
        /// <summary>
        /// Built on the directory of the running application, not on Unity's per-platform data
        /// folder.
        /// </summary>
        public static string streamingAssetsPath => Path.Combine(Base, "StreamingAssets");
        public static string persistentDataPath
        {
            get
            {
                // Comes from the PERSISTENT_DATA_PATH environment variable, or else from a
                // persistent folder under the current directory, and it is created on every read.
                // Unity gives a fixed per-platform folder instead.
                string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                p = Path.GetFullPath(string.IsNullOrEmpty(p) ? Path.Combine(Directory.GetCurrentDirectory(), "persistent") : p);
                Directory.CreateDirectory(p);
                return p;
            }
        }
        /// <summary>
        /// Only stored. Nothing in this stub reads it, because each Step advances time by the dt it
        /// is given. Unity paces its frames by this value.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;
    }

    public static partial class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280 here. Unity reports the real screen or window size.
        /// </summary>
        public static int width => 720;
        public static int height => 1280;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    // Over the scenes registered with EngineLoop.RegisterScene; a load happens at the start of
    // the next frame.
    public static partial class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => EngineLoop.RequestLoad(sceneName, mode);
    }
}
