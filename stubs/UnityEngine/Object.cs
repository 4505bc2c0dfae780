// Plain stand-in of the Unity engine written for this project: Object, Destroy, Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Objects that read as null once destroyed, and Instantiate, which rebuilds a scene object's
    /// whole hierarchy and then copies its serialised fields, pointing any reference into the
    /// copied tree at the copy; other objects are cloned field by field.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string _name = "";
        public virtual string name { get => _name; set => _name = value; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object b ? this == b : o == null && !this;
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Unity puts the full type name here, with its namespace, as in "Cube
        /// (UnityEngine.GameObject)"; this stub gives only the short type name.
        /// </summary>
        public override string ToString() => name + " (" + GetType().Name + ")";
        /// <summary>
        /// This stub uses the runtime hash code as the ID, while Unity hands out its own instance
        /// IDs, which are unique.
        /// </summary>
        public int GetInstanceID() => base.GetHashCode();

        public static void Destroy(Object o) { if (o) EngineHost.destroys.Add(o); }
        public static void DestroyImmediate(Object o) { if (o) EngineHost.Kill(o); }

        public static T[] FindObjectsOfType<T>() where T : Object =>
            EngineHost.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

        public static T Instantiate<T>(T original) where T : Object => (T)Copy(original, null, false, default, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Copy(original, parent, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Copy(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Copy(original, parent, true, position, rotation);

        // Copy of a non-scene object (Mesh, Material...): every field, arrays and lists copied. Override to do otherwise.
        protected virtual Object CloneAsset()
        {
            var c = (Object)MemberwiseClone();
            c.destroyed = false;
            for (var t = GetType(); t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                        f.SetValue(c, CopyValue(f.GetValue(this), null, 0));
            return c;
        }

        static Object Copy(Object original, Transform parent, bool posed, Vector3 position, Quaternion rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null) return original.CloneAsset();
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(go, map);
            copy.name = go.name + "(Clone)";
            var t = copy.transform;
            t.parent_ = parent;
            parent?.children.Add(t);
            if (posed) { t.position = position; t.rotation = rotation; }
            foreach (var p in map) if (p.Key is Component c && !(c is Transform)) CopyFields(c, (Component)p.Value, map);
            EngineHost.objects.Add(copy);
            copy.RefreshTree();
            return map[original];
        }

        static GameObject CopyTree(GameObject g, Dictionary<Object, Object> map)
        {
            var c = new GameObject(g.name, false) { tag = g.tag, layer = g.layer, activeSelf = g.activeSelf };
            map[g] = c;
            map[g.transform] = c.transform;
            c.transform.localPosition = g.transform.localPosition;
            c.transform.localRotation = g.transform.localRotation;
            c.transform.localScale = g.transform.localScale;
            foreach (var k in g.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(k.GetType(), true);
                if (k is Behaviour b) ((Behaviour)n).on = b.on;
                c.Attach(n);
                map[k] = n;
            }
            foreach (Transform ch in g.transform.children.ToArray())
            {
                var cc = CopyTree(ch.gameObject, map);
                cc.transform.parent_ = c.transform;
                c.transform.children.Add(cc.transform);
                EngineHost.objects.Add(cc);
            }
            return c;
        }

        // What the engine's serialisation copies: public and [SerializeField] fields; for the stand-in's own types also public auto-properties.
        internal static IEnumerable<FieldInfo> Serialized(Type type)
        {
            for (var t = type; t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Kept(f.FieldType) && (f.IsPublic || f.IsDefined(typeof(SerializeField))
                        || t.Assembly == typeof(Object).Assembly && f.Name.EndsWith(">k__BackingField") && t.GetProperty(f.Name[1..f.Name.IndexOf('>')])?.GetMethod?.IsPublic == true))
                        yield return f;
        }

        // Field types the serialisation keeps: engine objects, values, strings, arrays, lists and [Serializable] classes of the game.
        static bool Kept(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray
            || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) || t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (var f in Serialized(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map != null && map.TryGetValue(o, out var m) ? m : o;
            if (depth > 10) return null;
            if (v is Array a)
            {
                var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return r;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var r = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l) r.Add(CopyValue(e, map, depth + 1));
                return r;
            }
            var n = Activator.CreateInstance(v.GetType(), true);
            CopyFields(v, n, map, depth + 1);
            return n;
        }
    }
}
