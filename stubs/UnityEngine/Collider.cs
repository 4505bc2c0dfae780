// Plain stand-in of the Unity engine's colliders (Collider, BoxCollider, SphereCollider, WheelCollider, WheelHit) written for this project; not Unity's code.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // Distance along the ray to where it enters this collider, or -1 for a miss or a ray starting inside.
        internal virtual float Cast(Ray ray) => -1;

        // World axis-aligned bounds (min, max); only boxes and spheres have them.
        internal virtual (Vector3, Vector3) WorldBounds() => default;

        internal bool Overlaps(Collider o)
        {
            var (amin, amax) = WorldBounds();
            var (bmin, bmax) = o.WorldBounds();
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
        }

        // The ray in the collider's local space (scale included): a point at parameter t there is at distance t along the world ray.
        protected (Vector3, Vector3) Local(Ray ray)
        {
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            return (o, transform.InverseTransformPoint(ray.origin + ray.direction) - o);
        }

        protected (Vector3, Vector3) BoundsOf(Vector3 center, Vector3 half)
        {
            Vector3 min = Vector3.one * float.PositiveInfinity, max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 p = transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z));
                min = Vector3.Min(min, p);
                max = Vector3.Max(max, p);
            }
            return (min, max);
        }
    }

    // The ray test is an oriented box (the box turns with its transform); contacts use its world axis-aligned bounds.
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override float Cast(Ray ray)
        {
            var (o, d) = Local(ray);
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float lo = center[i] - size[i] / 2, hi = center[i] + size[i] / 2;
                if (d[i] == 0)
                {
                    if (o[i] < lo || o[i] > hi) return -1;
                    continue;
                }
                float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near >= 0 && near <= far ? near : -1;
        }

        internal override (Vector3, Vector3) WorldBounds() => BoundsOf(center, size / 2);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override float Cast(Ray ray)
        {
            var (o, d) = Local(ray);
            Vector3 m = o - center;
            float a = Vector3.Dot(d, d), b = Vector3.Dot(m, d), c = Vector3.Dot(m, m) - radius * radius;
            float disc = b * b - a * c;
            if (c <= 0 || disc < 0) return -1;
            float t = (-b - (float)Math.Sqrt(disc)) / a;
            return t >= 0 ? t : -1;
        }

        internal override (Vector3, Vector3) WorldBounds() => BoundsOf(center, Vector3.one * radius);
    }

    public struct WheelHit
    {
        public Vector3 point;
    }

    // Never hit by rays and never in contacts.
    public class WheelCollider : Collider
    {
        public float radius = 0.5f;
        public float suspensionDistance = 0.3f;

        // A cast down the wheel's -up over radius + suspensionDistance.
        public bool GetGroundHit(out WheelHit hit)
        {
            bool grounded = Physics.Raycast(transform.position, -transform.up, out RaycastHit h, radius + suspensionDistance);
            hit = new WheelHit { point = h.point };
            return grounded;
        }
    }
}
