// Plain stand-in of the Unity engine written for this project: the host side that runs frames (used by tests and the example).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Behaviour> behaviours = new List<Behaviour>();
        internal static List<Object> destroys = new List<Object>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static float FrameTime { get; set; } = 0.02f;

        // Destroys every object at once, clears input and axes, Time back to 0, Screen 1920x1080.
        public static void Reset()
        {
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); destroys.Clear(); routines.Clear();
            Input.Reset();
            Time.Reset();
            Screen.SetResolution(1920, 1080, true);
            FrameTime = 0.02f;
        }

        public static void Frame(int count = 1) { for (int i = 0; i < count; i++) OneFrame(); }
        public static void Seconds(float s) { double end = Time.now + s - 1e-6; while (Time.now < end) OneFrame(); }

        static void OneFrame()
        {
            Input.NextFrame();
            Time.frameCount++;
            Time.delta = FrameTime;
            // Time moves by the fixed FrameTime each frame, never by wall-clock time as it does in
            // Unity.
            Time.now += FrameTime;
            foreach (var b in behaviours.ToArray())
                if (b.live && !b.started) { b.started = true; if (Call(b, "Start") is IEnumerator e) StartRoutine((MonoBehaviour)b, e); }
            // Runs as many fixed steps as the elapsed time needs, with no cap such as Unity's
            // maximum allowed timestep; with both times at 0.02, each frame runs one step.
            while ((Time.fixedSteps + 1) * (double)Time.fixedDeltaTime <= Time.now + 1e-6)
            {
                Time.fixedSteps++;
                Time.inFixed = true;
                Send("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                Time.inFixed = false;
            }
            Send("Update");
            foreach (var r in routines.ToArray())
                if (!r.done && r.frame < Time.frameCount && r.until <= Time.now + 1e-6 && (r.waitFor == null || r.waitFor.done)) Step(r);
            routines.RemoveAll(r => r.done);
            Send("LateUpdate");
            while (destroys.Count > 0) { var d = destroys[0]; destroys.RemoveAt(0); Kill(d); }
        }

        static void Send(string message)
        {
            foreach (var b in behaviours.ToArray()) if (b.live && b.started) Call(b, message);
        }

        // Destroys now: OnDisable and OnDestroy, children first, then the object no longer exists.
        internal static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var ch in g.transform.children.ToArray()) Kill(ch.gameObject);
                foreach (var c in g.components.ToArray()) if (!(c is Transform)) Kill(c);
                g.transform.parent_?.children.Remove(g.transform);
                objects.Remove(g);
                g.transform.destroyed = true;
            }
            else if (o is Component c)
            {
                if (c is Transform) return;
                if (c is Behaviour b)
                {
                    if (b.live) { b.live = false; Call(b, "OnDisable"); }
                    if (b.awake) Call(b, "OnDestroy");
                    behaviours.Remove(b);
                    routines.RemoveAll(r => r.owner == b);
                }
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e)
        {
            var r = new Coroutine { owner = owner };
            r.stack.Push(e);
            routines.Add(r);
            Step(r);
            return r;
        }

        // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds a time, a Coroutine its end; an IEnumerator runs nested.
        static void Step(Coroutine r)
        {
            r.waitFor = null;
            r.until = 0;
            r.frame = Time.frameCount;
            while (!r.done)
            {
                var e = r.stack.Peek();
                try { if (!e.MoveNext()) { r.stack.Pop(); r.done = r.stack.Count == 0; continue; } }
                catch (Exception x) { Debug.LogException(x); r.done = true; return; }
                if (e.Current is IEnumerator n) { r.stack.Push(n); continue; }
                if (e.Current is WaitForSeconds w) r.until = Time.now + w.seconds;
                r.waitFor = e.Current as Coroutine;
                return;
            }
        }

        // Calls a message by name (private too, also declared on base classes); an exception is logged as the engine does.
        internal static object Call(object target, string name, object arg = null)
        {
            var type = target.GetType();
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; t != null && m == null; t = t.BaseType)
                    foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
                methods[(type, name)] = m;
            }
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException x) { Debug.LogException(x.InnerException); return null; }
        }
    }
}
