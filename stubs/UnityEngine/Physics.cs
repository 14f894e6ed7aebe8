// Stand-in for the Unity engine: colliders, rigidbodies and trigger messages. Each frame, every pair of
// active colliders where one is a trigger and one side has a Rigidbody is tested for overlap (world
// bounds; spheres against spheres by distance), and OnTriggerEnter/Stay/Exit go to both objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        [field: SerializeField] public bool isKinematic { get; set; }
        [field: SerializeField] public bool useGravity { get; set; } = true;
    }

    public class Collider : Component
    {
        [field: SerializeField] public bool enabled { get; set; } = true;
        [field: SerializeField] public bool isTrigger { get; set; }

        internal virtual Bounds WorldBounds { get { return new Bounds(transform.position, Vector3.zero); } }
        internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
        internal Vector3 Scaled(Vector3 v) { Vector3 s = transform.lossyScale; return new Vector3(v.x * s.x, v.y * s.y, v.z * s.z); }

        public Vector3 ClosestPointOnBounds(Vector3 position)
        {
            Bounds b = WorldBounds;
            return new Vector3(Mathf.Clamp(position.x, b.min.x, b.max.x), Mathf.Clamp(position.y, b.min.y, b.max.y), Mathf.Clamp(position.z, b.min.z, b.max.z));
        }

        /// <summary>Casts the ray against this collider's world bounds (slab test).</summary>
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Bounds b = WorldBounds;
            float tMin = 0f, tMax = maxDistance;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                tMin = Math.Max(tMin, Math.Min(t1, t2)); tMax = Math.Min(tMax, Math.Max(t1, t2));
                if (tMin > tMax) return false;
            }
            hitInfo.point = ray.origin + ray.direction * tMin;
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        [field: SerializeField] public Vector3 center { get; set; }
        [field: SerializeField] public float radius { get; set; } = 0.5f;
        internal float WorldRadius { get { Vector3 s = Abs(transform.lossyScale); return radius * Math.Max(s.x, Math.Max(s.y, s.z)); } }
        internal override Bounds WorldBounds
        {
            get { float r = WorldRadius; return new Bounds(transform.TransformPoint(center), new Vector3(2 * r, 2 * r, 2 * r)); }
        }
    }

    public class BoxCollider : Collider
    {
        [field: SerializeField] public Vector3 center { get; set; }
        [field: SerializeField] public Vector3 size { get; set; } = Vector3.one;
        internal override Bounds WorldBounds { get { return new Bounds(transform.TransformPoint(center), Abs(Scaled(size))); } }
    }

    public class CapsuleCollider : Collider
    {
        [field: SerializeField] public Vector3 center { get; set; }
        [field: SerializeField] public float radius { get; set; } = 0.5f;
        [field: SerializeField] public float height { get; set; } = 2f;
        [field: SerializeField] public int direction { get; set; } = 1;
        internal override Bounds WorldBounds
        {
            get
            {
                var size = new Vector3(2 * radius, 2 * radius, 2 * radius);
                float h = Math.Max(height, 2 * radius);
                if (direction == 0) size.x = h; else if (direction == 1) size.y = h; else size.z = h;
                return new Bounds(transform.TransformPoint(center), Abs(Scaled(size)));
            }
        }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() { s_touching.Clear(); }

        static bool Live(Collider c) { return c != null && c.enabled && c.gameObject.activeInHierarchy; }
        static bool HasBody(Collider c) { return c.GetComponentInParent<Rigidbody>() != null; }

        static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider sa && b is SphereCollider sb)
            {
                float r = sa.WorldRadius + sb.WorldRadius;
                return Vector3.Distance(a.transform.TransformPoint(sa.center), b.transform.TransformPoint(sb.center)) <= r;
            }
            return a.WorldBounds.Intersects(b.WorldBounds);
        }

        internal static void Step()
        {
            List<Collider> all = UnityEngine.Object.FindObjectsOfType<Collider>().Where(Live).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !(HasBody(a) || HasBody(b))) continue;
                    if (Overlap(a, b)) now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
                }
            foreach (var pair in now)
            {
                string msg = s_touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
                Send(pair.Item1, pair.Item2, msg);
            }
            foreach (var pair in s_touching.Where(p => !now.Contains(p)).ToList())
                Send(pair.Item1, pair.Item2, "OnTriggerExit");
            s_touching = now;
        }

        static void Send(Collider a, Collider b, string message)
        {
            if (Live(a) && Live(b)) a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
            if (Live(a) && Live(b)) b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
        }
    }
}
