// Stand-in for Unity's physics, plain: axis-aligned box colliders, rigidbodies that move by their
// velocity (no gravity, no spin) and stop against solid boxes, trigger and collision
// enter/stay/exit messages, Raycast and OverlapSphere.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody rb && rb) return rb;
                return null;
            }
        }
        internal virtual Vector3 Min(float skin) { return transform.position; }
        internal virtual Vector3 Max(float skin) { return transform.position; }
        internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    /// <summary>An axis-aligned box: center and size in world units, not turned by the rotation.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 Min(float skin) { return transform.position + center - size / 2f - Vector3.one * skin; }
        internal override Vector3 Max(float skin) { return transform.position + center + size / 2f + Vector3.one * skin; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        /// <summary>
        /// This field is stored but never read, because bodies get no gravity in this stub. In
        /// Unity, a body with useGravity set falls under Physics.gravity.
        /// </summary>
        public bool useGravity = true;
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
        public ContactPoint[] contacts;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider ? collider.transform : null; } }
    }

    /// <summary>
    /// The body is empty, whereas Unity's Ray carries an origin and a direction.
    /// </summary>
    public struct Ray
    {
    }

    public static class Physics
    {
        const float SKIN = 0.02f;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() { touching.Clear(); }

        static IEnumerable<Collider> Live() { return Engine.all.OfType<Collider>().Where(c => c.Live).ToList(); }

        static bool Overlap(Collider a, Collider b, float skin, bool strict)
        {
            Vector3 a0 = a.Min(skin), a1 = a.Max(skin), b0 = b.Min(0), b1 = b.Max(0);
            if (strict) return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
            return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
        }

        internal static void Step(float dt)
        {
            List<Collider> colliders = Live().ToList();
            foreach (Rigidbody body in Engine.all.OfType<Rigidbody>().Where(b => !b.destroyed && !b.isKinematic && b.gameObject.activeInHierarchy).ToList())
                Move(body, colliders, dt);

            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || ra == rb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && !((ra && !ra.isKinematic) || (rb && !rb.isKinematic))) continue;
                    if (Overlap(a, b, trigger ? 0f : SKIN, false)) now.Add((a, b));
                }
            }
            var before = touching;
            touching = now;
            foreach (var pair in now) Notify(pair.Item1, pair.Item2, before.Contains(pair) ? "Stay" : "Enter");
            foreach (var pair in before.Where(p => !now.Contains(p) && p.Item1.Live && p.Item2.Live)) Notify(pair.Item1, pair.Item2, "Exit");
        }

        static void Move(Rigidbody body, List<Collider> colliders, float dt)
        {
            List<Collider> own = colliders.Where(c => !c.isTrigger && c.gameObject == body.gameObject).ToList();
            // Only static and kinematic boxes block movement, so two moving bodies pass through
            // each other here, while Unity's solver pushes them apart.
            List<Collider> solid = colliders.Where(c => !c.isTrigger && c.attachedRigidbody != body && (c.attachedRigidbody == null || c.attachedRigidbody.isKinematic)).ToList();
            for (int axis = 0; axis < 3; axis++)
            {
                float delta = Get(body.velocity, axis) * dt;
                if (delta == 0f) continue;
                Vector3 pos = body.transform.position;
                body.transform.position = Set(pos, axis, Get(pos, axis) + delta);
                foreach (Collider mine in own)
                {
                    foreach (Collider other in solid.Where(o => Overlap(mine, o, 0f, true)))
                    {
                        float push = delta > 0f ? Get(other.Min(0), axis) - Get(mine.Max(0), axis) : Get(other.Max(0), axis) - Get(mine.Min(0), axis);
                        Vector3 p = body.transform.position;
                        body.transform.position = Set(p, axis, Get(p, axis) + push);
                        // The body stops dead on the blocked axis. Unity's solver also applies
                        // friction and the material's bounciness.
                        body.velocity = Set(body.velocity, axis, 0f);
                    }
                }
            }
        }

        static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
        static Vector3 Set(Vector3 v, int axis, float value)
        {
            if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value;
            return v;
        }

        static void Notify(Collider a, Collider b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Tell(a, "OnTrigger" + phase, b);
                Tell(b, "OnTrigger" + phase, a);
                return;
            }
            Vector3 lo = Max3(a.Min(0), b.Min(0)), hi = Min3(a.Max(0), b.Max(0));
            Vector3 point = (lo + hi) / 2f;
            Vector3 normal = (a.transform.position - b.transform.position).normalized;
            if (normal == Vector3.zero) normal = Vector3.up;
            Tell(a, "OnCollision" + phase, new Collision { gameObject = b.gameObject, collider = b, contacts = new[] { new ContactPoint { point = point, normal = normal } } });
            Tell(b, "OnCollision" + phase, new Collision { gameObject = a.gameObject, collider = a, contacts = new[] { new ContactPoint { point = point, normal = -normal } } });
        }

        static void Tell(Collider c, string message, object arg)
        {
            Engine.SendToObject(c.gameObject, message, arg);
            Rigidbody rb = c.attachedRigidbody;
            if (rb && rb.gameObject != c.gameObject) Engine.SendToObject(rb.gameObject, message, arg);
        }

        static Vector3 Max3(Vector3 a, Vector3 b) { return new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z)); }
        static Vector3 Min3(Vector3 a, Vector3 b) { return new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z)); }

        /// <summary>The nearest solid box along the ray; a box that holds the origin is passed over, as in Unity.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            Vector3 d = direction.normalized;
            // Triggers are always skipped, whereas Unity's Raycast hits triggers by default, since
            // Physics.queriesHitTriggers starts out true.
            foreach (Collider c in Live().Where(c => !c.isTrigger))
            {
                Vector3 lo = c.Min(0), hi = c.Max(0);
                float tmin = 0f, tmax = float.MaxValue;
                bool inside = true, miss = false;
                for (int axis = 0; axis < 3 && !miss; axis++)
                {
                    float o = Get(origin, axis), v = Get(d, axis), l = Get(lo, axis), h = Get(hi, axis);
                    inside &= o > l && o < h;
                    if (System.Math.Abs(v) < 1e-8f) { miss = o < l || o > h; continue; }
                    float t1 = (l - o) / v, t2 = (h - o) / v;
                    tmin = Mathf.Max(tmin, Mathf.Min(t1, t2));
                    tmax = Mathf.Min(tmax, Mathf.Max(t1, t2));
                    miss = tmin > tmax;
                }
                if (miss || inside || tmin >= best) continue;
                best = tmin;
                hitInfo = new RaycastHit { collider = c, distance = tmin, point = origin + d * tmin };
            }
            return best < float.MaxValue;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Live().Where(c =>
            {
                Vector3 lo = c.Min(0), hi = c.Max(0);
                var nearest = new Vector3(Mathf.Clamp(position.x, lo.x, hi.x), Mathf.Clamp(position.y, lo.y, hi.y), Mathf.Clamp(position.z, lo.z, hi.z));
                return Vector3.Distance(nearest, position) <= radius;
            }).ToArray();
        }
    }
}
