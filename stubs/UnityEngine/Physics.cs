// Plain stand-in of the Unity engine's physics queries and step (Physics, Ray, RaycastHit, LayerMask, Collision) written for this project; not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public class Collision
    {
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        internal Collision(Collider c) { collider = c; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static List<(Collider, Collider)> contacts = new List<(Collider, Collider)>();

        // The default mask skips layer 2 ("Ignore Raycast"), as in Unity.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = ~4)
            => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);

        // The nearest enabled box or sphere collider on an active object in the mask; one the ray starts inside is not hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = ~4)
        {
            hitInfo = default;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t = c.Cast(ray);
                if (t >= 0 && t <= maxDistance && (hitInfo.collider == null || t < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = t, point = ray.origin + ray.direction * t };
            }
            return hitInfo.collider != null;
        }

        // One fixed step: bodies move, then overlapping colliders get their trigger or collision messages.
        public static void Simulate(float step)
        {
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>()) rb.Step(step);

            var now = new List<(Collider, Collider)>();
            var all = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && (c is BoxCollider || c is SphereCollider)) all.Add(c);
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
                    bool was = contacts.Remove((a, b)) || contacts.Remove((b, a));
                    now.Add((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (!was) Send(a, b, "OnTriggerEnter");
                    }
                    else Send(a, b, was ? "OnCollisionStay" : "OnCollisionEnter");
                }
            // Pairs left over have parted; pairs with a destroyed collider are dropped silently.
            foreach (var (a, b) in contacts)
                if (a != null && b != null) Send(a, b, a.isTrigger || b.isTrigger ? "OnTriggerExit" : "OnCollisionExit");
            contacts = now;
        }

        static void Send(Collider a, Collider b, string message)
        {
            bool trigger = message.StartsWith("OnTrigger");
            a.gameObject.SendMessage(message, trigger ? b : new Collision(b));
            b.gameObject.SendMessage(message, trigger ? a : new Collision(a));
        }
    }
}
