// Stand-in for the Unity player loop (UnityEngine): a deterministic frame clock that the host steps.
// It keeps the world's objects, sends the script messages by name, runs coroutines and invokes,
// and applies Destroy and scene loads at the end of each frame. No wall clock, no threads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances the clocks by exactly 0.02 seconds, unlike Unity's frames, which
        /// last as long as real time takes. At timeScale 1 and the default fixedDeltaTime, this
        /// gives one FixedUpdate per frame.
        /// </summary>
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<MonoBehaviour.Invocation> invokes = new List<MonoBehaviour.Invocation>();
        static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
        static double fixedAccumulator;
        internal static bool inFrame;

        /// <summary>Hooks of the other stand-ins, run at their place in each frame.</summary>
        public static event Action FixedStep, BeforeUpdate, AfterUpdate, EndOfFrame, OnReset;

        public static int frameCount { get; private set; }

        /// <summary>A fresh world: no objects, time at zero, every stand-in's state cleared.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) go._destroyed = true;
            foreach (var c in components.ToArray()) c._destroyed = true;
            objects.Clear(); components.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
            fixedAccumulator = 0; frameCount = 0;
            Time.Reset();
            Random.InitState(0);
            SceneManagement.SceneManager.Reset();
            Application.Reset();
            Resources.registered.Clear();
            OnReset?.Invoke();
        }

        static GameObject prefabHolder;

        /// <summary>A new object kept out of the world, as a prefab asset is: inactive, never updated, ready to instantiate.</summary>
        public static GameObject NewPrefab(string name)
        {
            if (prefabHolder == null)
            {
                prefabHolder = new GameObject("Prefabs") { _activeSelf = false, _dontDestroy = true };
            }
            var go = new GameObject(name);
            go.transform.SetParentInternal(prefabHolder.transform);
            return go;
        }

        /// <summary>Runs the given number of frames.</summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Runs frames until the given unscaled seconds have passed.</summary>
        public static void Wait(float seconds)
        {
            Step(Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-4)));
        }

        static void Frame()
        {
            inFrame = true;
            frameCount++;
            Time.Advance(FrameTime);
            fixedAccumulator += Time.deltaTime;
            // As in Unity, a new script's Start runs before its first FixedUpdate and physics step.
            RunStarts();
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                SendToAll("FixedUpdate");
                FixedStep?.Invoke();
                ResumeCoroutines(CoroutineWait.FixedUpdate);
            }
            BeforeUpdate?.Invoke();
            RunStarts();
            SendToAll("Update");
            RunInvokes();
            ResumeCoroutines(CoroutineWait.Frame);
            AfterUpdate?.Invoke();
            SendToAll("LateUpdate");
            ResumeCoroutines(CoroutineWait.EndOfFrame);
            ApplyDestroys();
            SceneManagement.SceneManager.ApplyPendingLoad();
            EndOfFrame?.Invoke();
            inFrame = false;
        }

        internal static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var pending = components.OfType<MonoBehaviour>().Where(b => !b._started && b._awoken && b.isActiveAndEnabled).ToList();
                if (pending.Count == 0) return;
                foreach (var b in pending)
                {
                    if (b._started || !b.isActiveAndEnabled) continue;
                    b._started = true;
                    Send(b, "Start");
                }
            }
        }

        static void SendToAll(string message)
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour b && b._started && b.isActiveAndEnabled) Send(b, message);
        }

        static void RunInvokes()
        {
            foreach (var inv in invokes.ToArray())
            {
                if (inv.owner == null) { invokes.Remove(inv); continue; }
                if (Time.timeAsDouble + 1e-6 < inv.at) continue;
                if (inv.repeat > 0) inv.at += inv.repeat; else invokes.Remove(inv);
                Send(inv.owner, inv.method);
            }
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && !x.IsGenericMethod);
                if (m != null) break;
            }
            methodCache[(type, name)] = m;
            return m;
        }

        /// <summary>Calls the named message on one behaviour, private ones too; an IEnumerator result runs as a coroutine.</summary>
        public static bool Send(MonoBehaviour b, string message, params object[] args)
        {
            var m = FindMethod(b.GetType(), message);
            if (m == null) return false;
            var ps = m.GetParameters();
            var callArgs = ps.Length == 0 ? null : ps.Select((p, i) => i < args.Length ? args[i] : p.DefaultValue).ToArray();
            try
            {
                var result = m.Invoke(b, callArgs);
                if (result is IEnumerator e && b.isActiveAndEnabled) b.StartCoroutine(e);
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException ?? ex);
            }
            return true;
        }

        /// <summary>Sends a message to every script on an object, disabled ones too, as Unity does for physics messages.</summary>
        public static void SendToObject(GameObject go, string message, params object[] args)
        {
            if (go == null) return;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour b && b != null && b._awoken) Send(b, message, args);
        }

        // ---- activation ----
        internal static void Activate(GameObject root)
        {
            foreach (var go in Hierarchy(root))
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.components.ToArray()) ActivateComponent(c);
            }
        }

        internal static void ActivateComponent(Component c)
        {
            if (!(c is Behaviour b) || c._destroyed) return;
            if (!b._awoken)
            {
                b._awoken = true;
                if (b is MonoBehaviour mb) Send(mb, "Awake");
            }
            if (b.enabled && !b._enabledSent && b.gameObject.activeInHierarchy && !b._destroyed)
            {
                b._enabledSent = true;
                b.OnEnabledChanged(true);
            }
        }

        internal static void Deactivate(GameObject root)
        {
            foreach (var go in Hierarchy(root))
                foreach (var c in go.components.ToArray())
                    if (c is Behaviour b && b._enabledSent)
                    {
                        b._enabledSent = false;
                        b.OnEnabledChanged(false);
                        if (b is MonoBehaviour mb) mb.StopAllCoroutines();
                    }
        }

        internal static IEnumerable<GameObject> Hierarchy(GameObject root)
        {
            yield return root;
            foreach (var child in root.transform.children.ToArray())
                foreach (var go in Hierarchy(child.gameObject)) yield return go;
        }

        // ---- destroy ----
        internal static void QueueDestroy(Object obj, float delay)
        {
            if (obj is null || obj._destroyed) return;
            destroyQueue.Add((obj, Time.timeAsDouble + delay));
            // Outside a frame, a Destroy with no delay happens at once, whereas Unity always waits
            // until after the current frame's update loop. Inside a frame, it waits for
            // ApplyDestroys at the frame's end.
            if (!inFrame && delay <= 0) ApplyDestroys();
        }

        internal static void ApplyDestroys()
        {
            var due = destroyQueue.Where(d => d.at <= Time.timeAsDouble + 1e-6).ToList();
            foreach (var d in due)
            {
                destroyQueue.Remove(d);
                DestroyNow(d.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj._destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var g in Hierarchy(go).Reverse().ToList())
                {
                    foreach (var c in g.components.ToArray()) DestroyComponent(c);
                    g._destroyed = true;
                    objects.Remove(g);
                }
                go.transform.SetParentInternal(null);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj._destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c._destroyed) return;
            if (c is Behaviour b)
            {
                if (b._enabledSent) { b._enabledSent = false; b.OnEnabledChanged(false); }
                if (b is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                    if (b._awoken) Send(mb, "OnDestroy");
                }
            }
            c._destroyed = true;
            components.Remove(c);
        }

        // ---- coroutines ----
        internal enum CoroutineWait { Frame, FixedUpdate, EndOfFrame }

        internal static void ResumeCoroutines(CoroutineWait phase)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) { coroutines.Remove(co); continue; }
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
                if (co.Ready(phase)) co.MoveNext();
            }
        }
    }
}
