// Stand-in for the Unity engine (the player loop and the host API that drives it): plain headless version.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's handle on the headless engine: register scene builders, run frames, put a finger or a
    /// key down, hear sounds. One frame = one fixed step of 0.02 s. Order inside Frame():
    /// Start of new behaviours; FixedUpdate; physics step; Update; Invoke calls due; coroutines due;
    /// LateUpdate; renderer visibility (OnBecameVisible / OnBecameInvisible); OnGUI; input flags cleared;
    /// Destroy calls due; a requested scene load.
    /// </summary>
    public static class Engine
    {
        public const float StepTime = 0.02f;
        const double Eps = 1e-4;

        internal static readonly List<GameObject> objects = new List<GameObject>();   // scene objects, creation order
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();
        static readonly List<Component> pendingWake = new List<Component>();
        static int deferDepth;
        static bool inFrame, loading, resetting;
        static string pendingScene;

        sealed class InvokeCall { public MonoBehaviour owner; public string method; public double due; public float rate; public int frame; }

        // ================= host API =================
        public static string SceneName { get; private set; } = "";
        /// <summary>Raised after the builder of that scene ran and the new objects are awake (before their Start).</summary>
        public static event Action<string> SceneLoaded;
        /// <summary>"play NAME" when an AudioSource starts a clip, "stop NAME" when a playing one is stopped.</summary>
        public static event Action<string> Sound;

        /// <summary>The builder makes the scene's objects. Awake / OnEnable of everything it makes run after
        /// it returns (so fields wired by the builder are seen in Awake, as in a loaded Unity scene).</summary>
        public static void RegisterScene(string name, Action build) { builders[name] = build; }

        /// <summary>Destroys every object (DontDestroyOnLoad ones too; no Sound lines meanwhile) and clears time,
        /// input, screen, gravity and timers; scene builders and event listeners are kept.</summary>
        public static void Reset()
        {
            if (inFrame) throw new InvalidOperationException("Engine.Reset inside a frame");
            resetting = true;
            try { foreach (var go in objects.ToArray()) if (go.transform.parentValue == null) DestroyObject(go); }
            finally { resetting = false; }
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); pendingWake.Clear();
            deferDepth = 0; loading = false; pendingScene = null;
            SceneName = "";
            Time.Reset(); Input.Reset(); Screen.Reset(); Physics2D.Reset(); Resources.Reset(); AudioSource.Reset();
        }

        /// <summary>Runs one frame of StepTime seconds.</summary>
        public static void Frame()
        {
            if (inFrame) throw new InvalidOperationException("Engine.Frame inside a frame");
            inFrame = true;
            try
            {
                Time.BeginFrame();
                AudioSource.EndFinishedClips();
                FlushStarts();
                while (Time.fixedTimeValue + StepTime <= Time.timeValue + Eps)
                {
                    Time.fixedTimeValue += StepTime;
                    Time.inFixedStep = true;
                    CallAll("FixedUpdate");
                    Physics2D.Step(StepTime);
                    Time.inFixedStep = false;
                }
                FlushStarts();
                CallAll("Update");
                RunInvokes();
                RunCoroutines();
                CallAll("LateUpdate");
                Renderer.UpdateVisibility();
                CallAll("OnGUI");
                Input.EndFrame();
                RunDestroys();
            }
            finally { inFrame = false; Time.inFixedStep = false; }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadNow(name);
            }
        }

        /// <summary>Runs frames for that many seconds (rounded to whole frames).</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / (double)StepTime - Eps);
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Finger / mouse button 0 goes down at a screen point in pixels (seen by the next frame).</summary>
        public static void FingerDown(Vector2 screen) => Input.FingerDown(screen);
        public static void FingerUp() => Input.FingerUp();
        /// <summary>Input.anyKeyDown is true during the next frame.</summary>
        public static void Key() => Input.KeyDown();
        /// <summary>The bools scripts have set on an Animator, with their values, in the order first set.</summary>
        public static IReadOnlyDictionary<string, bool> SetBools(Animator animator) => animator.bools;

        // ================= scenes =================
        internal static void RequestLoad(string name)
        {
            if (!inFrame && !loading) LoadNow(name);
            else pendingScene = name;
        }

        static void LoadNow(string name)
        {
            if (!builders.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: no builder registered for it");
                return;
            }
            loading = true;
            try
            {
                foreach (var go in objects.ToArray())
                    if (go.transform.parentValue == null && !go.keepOnLoad) DestroyObject(go);
                SceneName = name;
                BeginDefer();
                try { build(); }
                finally { EndDefer(); }
            }
            finally { loading = false; }
            SceneLoaded?.Invoke(name);
            FlushStarts();   // Start runs right after the load, as at the beginning of the scene's first frame
            if (pendingScene != null && !inFrame)
            {
                string next = pendingScene;
                pendingScene = null;
                LoadNow(next);
            }
        }

        internal static void RaiseSound(string line) { if (!resetting) Sound?.Invoke(line); }

        // ================= life cycle =================
        internal static void BeginDefer() => deferDepth++;
        internal static void EndDefer()
        {
            if (--deferDepth > 0) return;
            while (pendingWake.Count > 0)
            {
                var batch = pendingWake.ToArray();
                pendingWake.Clear();
                foreach (var c in batch) Wake(c);
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (deferDepth > 0) pendingWake.Add(c); else Wake(c);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (var c in go.components.ToArray())
            {
                if (!nowActive) Sleep(c);
                else if (deferDepth > 0) pendingWake.Add(c);
                else Wake(c);
            }
            foreach (var child in go.transform.children.ToArray())
                if (child.m_GameObject.activeSelfValue) ActiveChanged(child.m_GameObject, nowActive);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.m_Destroyed || !b.m_Awoken || !b.m_GameObject.activeInHierarchy) return;
            if (!b.enabled) { Disable(b); return; }
            if (deferDepth > 0) pendingWake.Add(b); else Wake(b);
        }

        // Awake once the object is active, then OnEnable when enabled.
        static void Wake(Component c)
        {
            if (c.m_Destroyed || !c.m_GameObject.activeInHierarchy) return;
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                if (c is MonoBehaviour) Call(c, "Awake"); else c.EngineAwake();
            }
            if (c is Behaviour b && b.enabled && !b.m_OnEnableCalled && !b.m_Destroyed && b.m_GameObject.activeInHierarchy)
            {
                b.m_OnEnableCalled = true;
                if (b is MonoBehaviour) Call(b, "OnEnable");
            }
        }

        static void Disable(Behaviour b)
        {
            if (!b.m_OnEnableCalled) return;
            b.m_OnEnableCalled = false;
            if (b is MonoBehaviour) Call(b, "OnDisable"); else b.EngineDisable();
        }

        static void Sleep(Component c)
        {
            if (c is Behaviour b) Disable(b);
            if (c is MonoBehaviour m) StopCoroutines(m);
        }

        // Start for every enabled, awake behaviour on an active object that has not started yet.
        static void FlushStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (var go in objects.ToArray())
                {
                    if (go.m_Destroyed || !go.activeInHierarchy) continue;
                    foreach (var c in go.components.ToArray())
                    {
                        if (!(c is MonoBehaviour m) || m.m_Started || !m.m_Awoken || !m.enabled || m.m_Destroyed) continue;
                        if (!go.activeInHierarchy) break;
                        m.m_Started = true;
                        any = true;
                        Call(m, "Start");
                    }
                }
                if (!any) return;
            }
        }

        // Calls the message on every started, enabled behaviour of every active object.
        static void CallAll(string method)
        {
            foreach (var go in objects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour m && m.m_Started && m.enabled && !m.m_Destroyed && go.activeInHierarchy)
                        Call(m, method);
            }
        }

        // ================= messages =================
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

        /// <summary>A method of that name (any access, base classes too) taking no argument, or one that
        /// accepts 'arg' when it is given (falling back to no argument).</summary>
        internal static MethodInfo FindMethod(Type type, string name, object arg, bool allowArg)
        {
            if (!methodCache.TryGetValue((type, name), out var found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
                found = methodCache[(type, name)] = list.ToArray();
            }
            if (allowArg && arg != null)
                foreach (var m in found)
                {
                    var ps = m.GetParameters();
                    if (ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(arg)) return m;
                }
            foreach (var m in found) if (m.GetParameters().Length == 0) return m;
            return null;
        }

        internal static bool Call(Component c, string method, object arg = null)
        {
            var m = FindMethod(c.GetType(), method, arg, true);
            if (m == null) return false;
            Invoke(c, m, m.GetParameters().Length == 1 ? new[] { arg } : null);
            return true;
        }

        static void Invoke(Component c, MethodInfo m, object[] args)
        {
            object result;
            try { result = m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogScriptException(c, m.Name, e.InnerException); return; }
            if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine, null);
        }

        /// <summary>Sends to every MonoBehaviour on the object (disabled ones too, as Unity does).</summary>
        internal static bool Send(GameObject go, string method, object arg)
        {
            bool received = false;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour && !c.m_Destroyed) received |= Call(c, method, arg);
            return received;
        }

        // ================= coroutines =================
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new ArgumentNullException(nameof(routine));
            if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static readonly HashSet<Coroutine> running = new HashSet<Coroutine>();

        // Runs the coroutine until it yields something that is not ready yet, or ends.
        static void Step(Coroutine co)
        {
            running.Add(co);
            try
            {
                while (!co.done)
                {
                    object current;
                    try
                    {
                        if (!co.routine.MoveNext()) { Finish(co); return; }
                        current = co.routine.Current;
                    }
                    catch (Exception e) { Debug.LogScriptException(co.owner, co.methodName ?? "coroutine", e); Finish(co); return; }

                    co.waitFor = current;
                    co.yieldFrame = Time.frameCount;
                    if (current is WaitForSeconds w) co.resumeTime = Time.timeValue + w.seconds;
                    if (current is IEnumerator nested)
                    {
                        var child = new Coroutine { owner = co.owner, routine = nested };
                        coroutines.Add(child);
                        co.waitFor = child;
                        Step(child);
                        if (child.done) continue;
                        return;
                    }
                    if (current is Coroutine other && other.done) continue;
                    return;
                }
            }
            finally { running.Remove(co); }
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
            foreach (var waiting in coroutines.ToArray())
                if (waiting.waitFor == co && !waiting.done && !running.Contains(waiting)) Step(waiting);
        }

        // null: the next frame; WaitForSeconds: a later frame at its time; a coroutine: when it ends.
        static bool Ready(Coroutine co)
        {
            bool nextFrame = Time.frameCount > co.yieldFrame;
            switch (co.waitFor)
            {
                case Coroutine other: return other.done;
                case WaitForSeconds _: return nextFrame && Time.timeValue >= co.resumeTime - Eps;
                default: return nextFrame;
            }
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
                if (!co.done && !running.Contains(co) && Ready(co)) Step(co);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            var stopped = coroutines.Where(c => c.owner == (object)owner).ToArray();
            foreach (var co in stopped) { co.done = true; coroutines.Remove(co); }
            foreach (var co in stopped)
                foreach (var waiting in coroutines.ToArray())
                    if (waiting.waitFor == co && !waiting.done && !running.Contains(waiting)) Step(waiting);
        }

        // ================= Invoke =================
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            if (owner.m_Destroyed) return;
            invokes.Add(new InvokeCall { owner = owner, method = method, due = Time.timeValue + time, rate = rate, frame = Time.frameCount });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));

        // Invoke keeps running while the behaviour is disabled or its object inactive; it ends with the behaviour.
        static void RunInvokes()
        {
            foreach (var call in invokes.ToArray())
            {
                if (!invokes.Contains(call)) continue;      // cancelled by an earlier call this frame
                if (Time.frameCount <= call.frame || Time.timeValue < call.due - Eps) continue;
                if (call.rate >= 0) { call.due += Math.Max(call.rate, StepTime); call.frame = Time.frameCount; }
                else invokes.Remove(call);
                if (call.owner.m_Destroyed) { invokes.Remove(call); continue; }
                var m = FindMethod(call.owner.GetType(), call.method, null, false);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + call.owner.GetType().Name + "." + call.method + " couldn't be called.");
                    invokes.Remove(call);
                    continue;
                }
                Invoke(call.owner, m, null);
            }
        }

        // ================= Destroy =================
        internal static void QueueDestroy(Object obj, float t) => destroyQueue.Add((obj, Time.timeValue + t));

        static void RunDestroys()
        {
            var due = destroyQueue.Where(e => Time.timeValue >= e.due - Eps).ToArray();
            destroyQueue.RemoveAll(e => Time.timeValue >= e.due - Eps);
            foreach (var entry in due) DestroyNow(entry.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            switch (obj)
            {
                case GameObject go: DestroyObject(go); break;
                case Transform _: Debug.LogError("Can't destroy Transform component of '" + obj.name + "'."); break;
                case Component c: DestroyComponent(c); break;
                default: obj.m_Destroyed = true; break;
            }
        }

        static void DestroyObject(GameObject go)
        {
            if (go.m_Destroyed) return;
            bool active = go.activeInHierarchy;
            foreach (var c in go.components.ToArray())
                if (!(c is Transform)) Destroying(c, active);
            foreach (var child in go.transform.children.ToArray()) DestroyObject(child.m_GameObject);
            // Unlink by reference first: Unity's Equals treats destroyed objects as null.
            go.transform.parentValue?.children.RemoveAll(t => ReferenceEquals(t, go.transform));
            go.transform.parentValue = null;
            objects.RemoveAll(o => ReferenceEquals(o, go));
            foreach (var c in go.components) c.m_Destroyed = true;
            go.m_Destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            Destroying(c, c.m_GameObject.activeInHierarchy);
            c.m_GameObject.components.RemoveAll(x => ReferenceEquals(x, c));
            c.m_Destroyed = true;
        }

        // OnDisable (if it was enabled), OnDestroy (if it woke), and its coroutines and invokes end.
        static void Destroying(Component c, bool active)
        {
            if (c is Behaviour b && active) Disable(b);
            if (c is MonoBehaviour m)
            {
                if (m.m_Awoken) Call(m, "OnDestroy");
                StopCoroutines(m);
                CancelInvokes(m, null);
            }
        }
    }
}
