// Stand-in for the engine's script life cycle: Awake, OnEnable/OnDisable, Start, Update,
// LateUpdate, OnDestroy, coroutines, Invoke and deferred Destroy, run one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Scheduler
    {
        class State { public bool awoken, started; }

        class Invocation { public MonoBehaviour owner; public string method; public float next; public float repeat; }

        static readonly Dictionary<MonoBehaviour, State> states = new Dictionary<MonoBehaviour, State>();
        static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();
        internal static readonly List<AsyncOperation> asyncOperations = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();

        static State Of(MonoBehaviour mb)
        {
            if (!states.TryGetValue(mb, out State s)) states[mb] = s = new State();
            return s;
        }

        internal static void Created(MonoBehaviour mb)
        {
            if (mb.gameObject.isAsset) return;
            live.Add(mb);
            if (mb.gameObject.activeInHierarchy) Activate(mb);
        }

        internal static void Activate(MonoBehaviour mb)
        {
            if (mb.gameObject.isAsset || mb.destroyed) return;
            State s = Of(mb);
            if (!s.awoken)
            {
                s.awoken = true;
                Call(mb, "Awake");
                if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            }
            if (!mb.enabled) return;
            Call(mb, "OnEnable");
            if (!s.started && !startQueue.Contains(mb)) startQueue.Add(mb);
        }

        internal static void Deactivate(MonoBehaviour mb, bool byDisable = false)
        {
            if (!states.TryGetValue(mb, out State s) || !s.awoken) return;
            if (byDisable || mb.enabled) Call(mb, "OnDisable");
            if (!byDisable) StopAllCoroutines(mb);
        }

        internal static void Destroyed(MonoBehaviour mb)
        {
            if (states.TryGetValue(mb, out State s) && s.awoken) Call(mb, "OnDestroy");
            live.Remove(mb);
            startQueue.Remove(mb);
            states.Remove(mb);
            StopAllCoroutines(mb);
            invokes.RemoveAll(i => i.owner == (object)mb);
        }

        /// <summary>Runs one frame: Start, Update, coroutines, Invoke, LateUpdate, then end-of-frame destroys.</summary>
        internal static void RunFrame()
        {
            foreach (AsyncOperation op in asyncOperations.ToArray()) op.Tick();
            asyncOperations.RemoveAll(op => op.isDone);

            RunStarts();
            // Physics steps once per rendered frame, and no script gets FixedUpdate, whereas Unity
            // runs physics and FixedUpdate on the fixed timestep, possibly several times or not at
            // all in a frame.
            PhysicsStep.Run();
            foreach (MonoBehaviour mb in live.ToArray())
                if (!mb.destroyed && Of(mb).started && mb.isActiveAndEnabled) Call(mb, "Update");
            RunStarts();

            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && co.Ready()) co.Step();
            coroutines.RemoveAll(c => c.done);

            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                if (Time.time + 1e-5f < inv.next) continue;
                if (inv.repeat < 0) invokes.Remove(inv);
                else inv.next = Time.time + Math.Max(inv.repeat, 0.0001f);
                CallByName(inv.owner, inv.method, null);
            }

            foreach (MonoBehaviour mb in live.ToArray())
                if (!mb.destroyed && Of(mb).started && mb.isActiveAndEnabled) Call(mb, "LateUpdate");

            foreach (var pair in timedDestroys.ToArray())
                if (Time.time >= pair.Value) { timedDestroys.Remove(pair); destroyQueue.Add(pair.Key); }
            var toDestroy = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object o in toDestroy) Object.DestroyImmediate(o);
        }

        static void RunStarts()
        {
            while (startQueue.Count > 0)
            {
                MonoBehaviour[] batch = startQueue.ToArray();
                startQueue.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    // One disabled again before its Start waits for its next OnEnable.
                    if (mb.destroyed || !mb.isActiveAndEnabled) continue;
                    State s = Of(mb);
                    if (s.started) continue;
                    s.started = true;
                    object result = Call(mb, "Start");
                    if (result is IEnumerator e) StartCoroutine(mb, e);
                }
            }
        }

        internal static void DestroyAtEndOfFrame(Object o) { if (!destroyQueue.Contains(o)) destroyQueue.Add(o); }
        internal static void DestroyLater(Object o, float t) { timedDestroys.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }

        // ---- reflection calls ----

        static MethodInfo Find(Type type, string name, int argCount)
        {
            var key = (type, name + "/" + argCount);
            if (methodCache.TryGetValue(key, out MethodInfo m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argCount && !x.IsGenericMethodDefinition);
                if (m != null) break;
            }
            methodCache[key] = m;
            return m;
        }

        static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name, 0);
            return m == null ? null : Invoke(m, mb, null);
        }

        static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); return null; }
        }

        /// <summary>Calls a method by name with no argument or with the one given, as SendMessage and Invoke do.</summary>
        internal static object CallByName(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = value != null ? Find(mb.GetType(), name, 1) : null;
            if (m != null) return Invoke(m, mb, new[] { value });
            m = Find(mb.GetType(), name, 0);
            if (m != null) return Invoke(m, mb, null);
            m = Find(mb.GetType(), name, 1);
            if (m != null) return Invoke(m, mb, new object[] { null });
            return null;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName = null)
        {
            if (routine == null) return null;
            var co = new Coroutine(owner, routine, methodName);
            co.Step();
            if (!co.done) coroutines.Add(co);
            return co;
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine co) { if (co != null) co.done = true; }
        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in coroutines) if (co.owner == (object)owner && co.root == routine) co.done = true;
        }
        internal static void StopCoroutine(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in coroutines) if (co.owner == (object)owner && co.methodName == methodName) co.done = true;
        }
        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines) if (co.owner == (object)owner) co.done = true;
        }

        // ---- Invoke ----

        internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, method = method, next = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Any(i => i.owner == (object)owner && (method == null || i.method == method));
        }
    }
}
