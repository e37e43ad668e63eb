// Stands in for Unity's 2-D physics (bodies, box/circle/polygon colliders as boxes and circles, contacts, queries) and the bit of 3-D picking used.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public sealed class Rigidbody2D : Component
    {
        internal Vector2 force;
        internal float torque;
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float gravityScale { get; set; } = 1;
        public float mass { get; set; } = 1;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool simulated { get; set; } = true;
        public bool freezeRotation { get; set; }
        public RigidbodyType2D bodyType { get; set; }
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        /// <summary>
        /// Only stored: nothing in this stub reads it, while Unity computes it from the colliders
        /// and uses it in the simulation.
        /// </summary>
        public Vector2 centerOfMass { get; set; }
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        /// <summary>
        /// Teleports the body at once in this stub; Unity moves it to p during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector2 p) => position = p;
        public void AddForce(Vector2 f) => AddForce(f, ForceMode2D.Force);
        public void AddForce(Vector2 f, ForceMode2D m)
        {
            if (m == ForceMode2D.Impulse) velocity += f / mass;
            else force += f;
        }
        public void AddTorque(float t) => AddTorque(t, ForceMode2D.Force);
        public void AddTorque(float t, ForceMode2D m)
        {
            // Divides by mass here, and so does the torque step in Simulate; Unity divides torque
            // by the body's rotational inertia.
            if (m == ForceMode2D.Impulse) angularVelocity += t / mass * Mathf.Rad2Deg;
            else torque += t;
        }
        internal bool Dynamic => bodyType == RigidbodyType2D.Dynamic;
    }

    public class Collider2D : Behaviour
    {
        static long next;
        internal readonly long serial = ++next;
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.par)
                {
                    var b = t.go.GetComponent<Rigidbody2D>();
                    if (b != null) return b.simulated ? b : null;
                }
                return null;
            }
        }
        internal Vector2 Center => transform.TransformPoint(offset);
        internal virtual Vector2 Half => Vector2.zero;
        internal virtual float Radius => -1;
        internal bool IsCircle => Radius >= 0;
        internal Vector2 Scale { get { var s = transform.lossyScale; return new Vector2(Math.Abs(s.x), Math.Abs(s.y)); } }
        /// <summary>
        /// Boxes stay axis-aligned whatever the transform's rotation, unlike Unity, which turns the
        /// collider with its object; the same holds for every overlap and ray test below.
        /// </summary>
        public bool OverlapPoint(Vector2 p)
        {
            var d = p - Center;
            if (IsCircle) return d.sqrMagnitude <= Radius * Radius;
            return Math.Abs(d.x) <= Half.x && Math.Abs(d.y) <= Half.y;
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override Vector2 Half => new Vector2(size.x * Scale.x / 2, size.y * Scale.y / 2);
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal override float Radius => radius * Math.Max(Scale.x, Scale.y);
    }

    // Its bounding box stands for the polygon.
    public sealed class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
        /// <summary>
        /// The box is symmetric about Center, so points spanning x from 0 to 2 give a half width of
        /// 2 and cover -2 to 2, where Unity uses the polygon's exact outline.
        /// </summary>
        internal override Vector2 Half => new Vector2(points.Max(p => Math.Abs(p.x)) * Scale.x, points.Max(p => Math.Abs(p.y)) * Scale.y);
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public Collider2D collider { get; set; }
        public Collider2D otherCollider { get; set; }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public Rigidbody2D rigidbody { get; internal set; }
        public Rigidbody2D otherRigidbody { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }
        public ContactPoint2D[] contacts { get; internal set; }
        public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public float distance { get; set; }
        public float fraction { get; set; }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = -5;
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
        public static bool queriesHitTriggers { get; set; } = true;
        static Dictionary<(Collider2D a, Collider2D b), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

        internal static void Clear()
        {
            contacts.Clear();
            gravity = new Vector2(0, -9.81f);
        }

        // Enabled colliders of active scene objects, in creation order.
        internal static List<Collider2D> Colliders() =>
            Engine.all.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.comps.OfType<Collider2D>()).Where(c => c.enabled && !c.Dead).ToList();

        // A collider's world shape for one step: centre, half extents (a box) or radius (a circle, r >= 0).
        sealed class Shape
        {
            public readonly Collider2D c;
            public readonly Rigidbody2D rb;
            public readonly Vector2 ctr, half;
            public readonly float r;
            public readonly int i;
            public Shape(Collider2D c, int i)
            {
                this.c = c; this.i = i;
                rb = c.attachedRigidbody; ctr = c.Center; r = c.Radius;
                half = r >= 0 ? new Vector2(r, r) : c.Half;
            }
        }

        static bool Overlap(Shape a, Shape b)
        {
            const float eps = 1e-3f;
            var d = b.ctr - a.ctr;
            if (a.r >= 0 && b.r >= 0) return d.magnitude <= a.r + b.r + eps;
            if (a.r < 0 && b.r < 0) return Math.Abs(d.x) <= a.half.x + b.half.x + eps && Math.Abs(d.y) <= a.half.y + b.half.y + eps;
            Shape box = a.r < 0 ? a : b, circle = a.r < 0 ? b : a;
            var q = new Vector2(Math.Clamp(circle.ctr.x, box.ctr.x - box.half.x, box.ctr.x + box.half.x), Math.Clamp(circle.ctr.y, box.ctr.y - box.half.y, box.ctr.y + box.half.y));
            return (circle.ctr - q).magnitude <= circle.r + eps;
        }


        // One fixed step: move bodies, keep falling dynamic bodies on static ground, then enter/exit messages.
        internal static void Simulate(float dt)
        {
            var cols = Colliders();
            var shapes = cols.Select((c, i) => new Shape(c, i)).ToList();
            var ground = shapes.Where(s => !s.c.isTrigger && (s.rb == null || !s.rb.Dynamic)).ToList();
            var bodies = Engine.all.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.comps.OfType<Rigidbody2D>()).Where(b => b.simulated && !b.Dead).ToList();
            foreach (var b in bodies)
            {
                if (b.Dynamic)
                {
                    var v = b.velocity + (gravity * b.gravityScale + b.force / b.mass) * dt;
                    b.velocity = v / (1 + dt * b.drag);
                    b.angularVelocity = (b.angularVelocity + b.torque / b.mass * Mathf.Rad2Deg * dt) / (1 + dt * b.angularDrag);
                }
                b.force = Vector2.zero;
                b.torque = 0;
                if (b.bodyType == RigidbodyType2D.Static) continue;
                b.transform.position += (Vector3)(b.velocity * dt);
                if (!b.freezeRotation && b.angularVelocity != 0) b.transform.Rotate(0, 0, b.angularVelocity * dt);
                if (!b.Dynamic || b.velocity.y > 0 || b.gravityScale == 0) continue;
                // Pushes happen only upward onto ground whose centre lies lower, so dynamic bodies
                // pass through walls, ceilings and each other, where Unity's solver separates them
                // in every direction.
                foreach (var own in shapes.Where(s => s.rb == b && !s.c.isTrigger).ToList())
                    foreach (var g in ground)
                    {
                        var me = new Shape(own.c, own.i);
                        if (me.ctr.y <= g.ctr.y || !Overlap(me, g)) continue;
                        float lift = g.ctr.y + g.half.y - (me.ctr.y - me.half.y);
                        if (lift > 0) b.transform.position += new Vector3(0, lift, 0);
                        b.velocity = new Vector2(b.velocity.x, 0);
                    }
            }

            shapes = cols.Select((c, i) => new Shape(c, i)).ToList();
            var now = new Dictionary<(Collider2D a, Collider2D b), bool>();
            foreach (var a in shapes.Where(s => s.rb != null))
                foreach (var b in shapes)
                {
                    if (b.rb != null && b.i <= a.i || a.rb == b.rb) continue;
                    bool trig = a.c.isTrigger || b.c.isTrigger;
                    if (!trig && !a.rb.Dynamic && !(b.rb != null && b.rb.Dynamic)) continue;
                    if (Overlap(a, b)) now[a.c.serial < b.c.serial ? (a.c, b.c) : (b.c, a.c)] = trig;
                }
            var before = contacts;
            contacts = now;
            // Only Enter and Exit are sent; Unity also sends OnCollisionStay2D and OnTriggerStay2D
            // on every step that a contact lasts.
            foreach (var p in now) if (!before.ContainsKey(p.Key)) Contact(p.Key.a, p.Key.b, p.Value, "Enter");
            foreach (var p in before)
                if (!now.ContainsKey(p.Key) && !p.Key.a.Dead && !p.Key.b.Dead) Contact(p.Key.a, p.Key.b, p.Value, "Exit");
        }

        static void Contact(Collider2D a, Collider2D b, bool trigger, string phase)
        {
            foreach (var (me, other) in new[] { (a, b), (b, a) })
            {
                if (me.Dead || other.Dead || !me.go.activeInHierarchy) continue;
                object arg = other;
                if (!trigger)
                {
                    // One contact is made up at the midpoint of the two centres, with the normal
                    // along the line between them; Unity reports points on the touching surfaces.
                    var point = (me.Center + other.Center) / 2;
                    var rm = me.attachedRigidbody;
                    var ro = other.attachedRigidbody;
                    arg = new Collision2D
                    {
                        collider = other, otherCollider = me, rigidbody = ro, otherRigidbody = rm,
                        relativeVelocity = (ro?.velocity ?? Vector2.zero) - (rm?.velocity ?? Vector2.zero),
                        contacts = new[] { new ContactPoint2D { point = point, normal = (me.Center - other.Center).normalized, collider = other, otherCollider = me } }
                    };
                }
                string msg = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
                Engine.SendAll(me.go, msg, arg);
                var body = me.attachedRigidbody;
                if (body != null && body.go != me.go && !body.Dead) Engine.SendAll(body.go, msg, arg);
            }
        }

        static IEnumerable<RaycastHit2D> Hits(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var cols = Colliders().Where(c => (layerMask & (1 << c.go.layer)) != 0 && (queriesHitTriggers || !c.isTrigger));
            if (direction == Vector2.zero)
                return cols.Where(c => c.OverlapPoint(origin)).Select(c => new RaycastHit2D { collider = c, point = origin });
            var dir = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (var c in cols)
            {
                float t = Enter(c, origin, dir);
                if (t >= 0 && t <= distance)
                    hits.Add(new RaycastHit2D { collider = c, point = origin + dir * t, distance = t, fraction = float.IsInfinity(distance) ? 0 : t / distance, normal = -dir });
            }
            return hits.OrderBy(h => h.distance);
        }

        // Distance along the ray to where it enters the shape (0 if it starts inside), or -1.
        static float Enter(Collider2D c, Vector2 o, Vector2 d)
        {
            if (c.OverlapPoint(o)) return 0;
            var cc = c.Center;
            if (c.IsCircle)
            {
                var m = o - cc;
                float b = Vector2.Dot(m, d), k = m.sqrMagnitude - c.Radius * c.Radius, disc = b * b - k;
                if (disc < 0) return -1;
                float t = -b - MathF.Sqrt(disc);
                return t >= 0 ? t : -1;
            }
            float tmin = 0, tmax = float.PositiveInfinity;
            for (int i = 0; i < 2; i++)
            {
                float oi = i == 0 ? o.x : o.y, di = i == 0 ? d.x : d.y, lo = (i == 0 ? cc.x - c.Half.x : cc.y - c.Half.y), hi = (i == 0 ? cc.x + c.Half.x : cc.y + c.Half.y);
                if (Math.Abs(di) < 1e-9f) { if (oi < lo || oi > hi) return -1; continue; }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            return tmin <= tmax ? tmin : -1;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) => Hits(origin, direction, distance, layerMask).FirstOrDefault();
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => Hits(origin, direction, distance, layerMask).ToArray();
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) => Hits(start, end - start, (end - start).magnitude, layerMask).FirstOrDefault();
        public static Collider2D[] OverlapPointAll(Vector2 p, int layerMask) => Hits(p, Vector2.zero, 0, layerMask).Select(h => h.collider).ToArray();
    }

    // ---------- 3-D: only the costume pick (Physics.Raycast against BoxColliders) ----------
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        internal virtual Bounds WorldBounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Bounds WorldBounds
        {
            // Scale is applied but rotation is not, so a turned box keeps its unturned extents;
            // Unity's bounds enclose the rotated box.
            get { var s = transform.lossyScale; return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z))); }
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public float distance { get; set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider?.gameObject;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.PositiveInfinity);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            float best = maxDistance;
            foreach (var c in Engine.all.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.comps.OfType<Collider>()).Where(c => c.enabled && !c.Dead))
            {
                var b = c.WorldBounds;
                // tmin starts at 0, so a ray that starts inside a box hits it at distance 0, and
                // no layer mask is applied; Unity skips colliders that contain the ray's origin.
                float tmin = 0, tmax = float.PositiveInfinity;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = ray.origin[i], d = ray.direction[i], lo = b.min[i], hi = b.max[i];
                    if (Math.Abs(d) < 1e-9f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    tmin = Math.Max(tmin, Math.Min(t1, t2));
                    tmax = Math.Min(tmax, Math.Max(t1, t2));
                    miss = tmin > tmax;
                }
                if (miss || tmin > best) continue;
                best = tmin;
                hit = new RaycastHit { collider = c, point = ray.GetPoint(tmin), distance = tmin };
            }
            return hit.collider != null;
        }
    }
}
