// Plain stand-in of the Unity engine written for this project: GameObject.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool register)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            if (register) EngineHost.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent_ == null || transform.parent_.gameObject.activeInHierarchy);
        public void SetActive(bool value) { if (activeSelf == value) return; activeSelf = value; RefreshTree(); }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b) EngineHost.behaviours.Add(b);
        }

        // Sends Awake/OnEnable/OnDisable to the behaviours whose active state changed.
        internal void RefreshTree()
        {
            foreach (var c in components.ToArray()) (c as Behaviour)?.Refresh();
            foreach (var ch in transform.children.ToArray()) ch.gameObject.RefreshTree();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            (c as Behaviour)?.Refresh();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

        /// <summary>
        /// Plain string equality, so a tag that is not defined just gives false, while Unity
        /// reports an error for it.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;
        /// <summary>
        /// A tag that is not defined just gives null here, while Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => EngineHost.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);

        // Calls the method (private too) on the enabled behaviours that have it.
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no behaviour receives passes silently, while Unity's default
            // SendMessage logs an error for it.
            foreach (var c in components.ToArray())
                if (c is Behaviour b && b.live) EngineHost.Call(b, methodName, value);
        }
    }
}
