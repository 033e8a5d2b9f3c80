// Stand-in for the engine's player loop (no rendering): life cycle, message calls, coroutines and Time; Engine.Step/Run/Reset drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(Object o, float t)> doomed = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), (MethodInfo, bool)> methods = new Dictionary<(Type, string), (MethodInfo, bool)>();

        public static void Step(float dt)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            // Unlike Unity, deltaTime is not capped by a maximum delta time, so a long step passes
            // in full to scripts.
            Time.deltaTime = dt * Time.timeScale;
            Time.unscaledTime += dt;
            Time.time += Time.deltaTime;
            var list = behaviours.ToArray();
            foreach (var m in list) if (m.live && !m.started) { m.started = true; Call(m, "Start"); }
            // No FixedUpdate or physics step runs in this loop, and OnGUI is called once a frame,
            // whereas Unity calls it once for each GUI event, which can be several times a frame.
            Each(list, "Update");
            foreach (var c in routines.ToArray()) c.Resume();
            routines.RemoveAll(c => c.done);
            Each(list, "LateUpdate");
            Each(list, "OnGUI");
            for (int i = 0; i < doomed.Count; i++)
                if (doomed[i].t <= Time.time) { var o = doomed[i].o; doomed.RemoveAt(i--); Kill(o); }
            behaviours.RemoveAll(m => m.destroyed);
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Ceiling(seconds * 60 - 1e-3); i > 0; i--) Step(1f / 60);
        }

        public static void Reset()
        {
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); routines.Clear(); doomed.Clear();
            Time.frameCount = 0;
            Time.deltaTime = Time.unscaledDeltaTime = Time.time = Time.unscaledTime = 0;
            Time.timeScale = 1;
            SceneManagement.SceneManager.active = "";
            Social.Reset();
        }

        static void Each(MonoBehaviour[] list, string msg)
        {
            foreach (var m in list) if (m.live && m.started && !m.destroyed) Call(m, msg);
        }

        internal static bool Call(MonoBehaviour m, string name, object arg = null)
        {
            var t = m.GetType();
            if (!methods.TryGetValue((t, name), out var f))
            {
                MethodInfo mi = null;
                for (var c = t; mi == null && c != typeof(MonoBehaviour); c = c.BaseType)
                    mi = c.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && !x.IsGenericMethodDefinition && x.GetParameters().Length <= 1);
                methods[(t, name)] = f = (mi, mi != null && mi.GetParameters().Length == 1);
            }
            if (f.Item1 == null) return false;
            try
            {
                // Any message that returns an IEnumerator is started as a coroutine here, whereas
                // Unity reports an error for an Update written as a coroutine.
                if (f.Item1.Invoke(m, f.Item2 ? new[] { arg } : null) is IEnumerator e) m.StartCoroutine(e);
            }
            catch (Exception e) { Debug.LogError(e is TargetInvocationException x ? x.InnerException : e); }
            return true;
        }

        internal static void Added(MonoBehaviour m)
        {
            behaviours.Add(m);
            if (m.gameObject.activeInHierarchy) Wake(m);
        }

        static void Wake(MonoBehaviour m)
        {
            if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
            if (m.enabled && !m.live && !m.destroyed && m.gameObject.activeInHierarchy) { m.live = true; Call(m, "OnEnable"); }
        }

        static void Sleep(MonoBehaviour m)
        {
            if (m.live) { m.live = false; Call(m, "OnDisable"); }
        }

        internal static void EnabledChanged(MonoBehaviour m)
        {
            if (!m.awoken || m.destroyed || !m.gameObject.activeInHierarchy) return;
            if (m.enabled) Wake(m); else Sleep(m);
        }

        internal static void Changed(GameObject g, bool was)
        {
            if (g.activeInHierarchy == was) return;
            if (was) Deactivate(g); else Activate(g);
        }

        static void Activate(GameObject g)
        {
            foreach (var c in g.comps.ToArray())
                if (c is MonoBehaviour m && !m.destroyed && g.activeInHierarchy) Wake(m);
            foreach (var t in g.transform.children.ToArray())
                if (t.gameObject.activeInHierarchy) Activate(t.gameObject);
        }

        static void Deactivate(GameObject g)
        {
            foreach (var c in g.comps.ToArray())
                if (c is MonoBehaviour m) { StopRoutines(r => r.owner == m); Sleep(m); }
            foreach (var t in g.transform.children.ToArray()) Deactivate(t.gameObject);
        }

        internal static void Destroy(Object o, float t) { if (o) doomed.Add((o, Time.time + t)); }

        /// <summary>
        /// A Transform falls through to the last branch and is only marked destroyed, whereas Unity
        /// refuses to destroy a Transform and logs an error.
        /// </summary>
        static void Kill(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                if (g.activeInHierarchy) Deactivate(g);
                Ends(g);
                g.transform.parent?.children.Remove(g.transform);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour m) End(m);
                c.gameObject.comps.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        static void End(MonoBehaviour m)
        {
            StopRoutines(r => r.owner == m);
            Sleep(m);
            if (m.awoken) Call(m, "OnDestroy");
            m.destroyed = true;
        }

        static void Ends(GameObject g)
        {
            foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour m) End(m); else c.destroyed = true;
            foreach (var t in g.transform.children.ToArray()) Ends(t.gameObject);
            g.destroyed = true;
            objects.Remove(g);
        }

        internal static Coroutine StartRoutine(MonoBehaviour m, IEnumerator e)
        {
            if (!m.gameObject.activeInHierarchy)
            {
                Debug.LogError("StartCoroutine on '" + m.name + "' refused: the object is not active.");
                return null;
            }
            var c = new Coroutine { owner = m };
            c.stack.Push(e);
            c.Resume();
            if (!c.done) routines.Add(c);
            return c;
        }

        internal static void StopRoutines(Func<Coroutine, bool> which)
        {
            foreach (var c in routines) if (which(c)) c.done = true;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; protected set; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal bool done;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object wait;
        bool waiting;
        int frame;
        float until;

        bool Ready()
        {
            if (!waiting) return true;
            if (Time.frameCount <= frame) return false;
            switch (wait)
            {
                case WaitForSeconds _: return Time.time >= until;
                case Coroutine c: return c.done;
                case AsyncOperation a: return a.isDone;
                default: return true;
            }
        }

        internal void Resume()
        {
            while (!done && Ready())
            {
                waiting = false;
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogError(e); done = true; return; }
                if (!more)
                {
                    stack.Pop();
                    done = stack.Count == 0;
                    continue;
                }
                wait = top.Current;
                if (wait is IEnumerator n) { stack.Push(n); continue; }
                waiting = true;
                frame = Time.frameCount;
                if (wait is WaitForSeconds w) until = Time.time + w.seconds;
            }
        }
    }
}
