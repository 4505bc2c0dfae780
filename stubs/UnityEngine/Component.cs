// Plain stand-in of the Unity engine written for this project: Component, Behaviour, MonoBehaviour, coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        internal bool on = true, awake, live, started;
        public bool enabled { get => on; set { if (on == value) return; on = value; Refresh(); } }

        // Awake once the object is active; OnEnable/OnDisable when "enabled and active" changes.
        internal void Refresh()
        {
            bool active = !destroyed && gameObject.activeInHierarchy;
            if (active && !awake) { awake = true; EngineHost.Call(this, "Awake"); active = !destroyed && gameObject.activeInHierarchy; }
            if (!active) EngineHost.routines.RemoveAll(r => r.owner == this);
            if (active && on && !live) { live = true; EngineHost.Call(this, "OnEnable"); }
            else if (!(active && on) && live) { live = false; EngineHost.Call(this, "OnDisable"); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Starts and runs to the first yield even when the object is inactive, unlike Unity, which
        /// logs an error and does not start the coroutine.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartRoutine(this, routine);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)EngineHost.Call(this, methodName));
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double until;
        internal int frame;
        internal Coroutine waitFor;
        internal bool done;
    }

    public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
}
