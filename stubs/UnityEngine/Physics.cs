// Stand-in for the Unity engine: plain axis-aligned 2D physics (not Unity's code). Bodies fall,
// move by their velocity, are pushed out of solid colliders, and trigger and collision messages
// are sent when overlaps and contacts start, stay and end.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>
        /// This value is only stored: Simulate never turns a body by it, unlike Unity.
        /// </summary>
        public float angularVelocity;
        public float gravityScale = 1f;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            // There is no mass, so both modes act as for a mass of one, while Unity divides by the
            // body's mass.
            velocity += mode == ForceMode2D.Impulse ? force : force * Time.fixedDeltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody
        {
            get { for (var t = transform; t != null; t = t.parent) { var rb = t.GetComponent<Rigidbody2D>(); if (rb) return rb; } return null; }
        }
        internal virtual Vector2 HalfSize => Vector2.zero;
        /// <summary>
        /// Every collider is an axis-aligned box: the rotation moves the offset but never turns the
        /// box, unlike Unity.
        /// </summary>
        internal Vector2 Center => transform.position + transform.rotation * Vector3.Scale(transform.lossyScale, offset);
        internal Vector2 Min => Center - HalfSize;
        internal Vector2 Max => Center + HalfSize;
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy && !Host.InPrefab(gameObject);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 HalfSize { get { var s = transform.lossyScale; return new Vector2(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y)) / 2; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// The circle is handled as a square two radii wide for overlaps, pushes and casts, so its
        /// corners touch where Unity's circle would not.
        /// </summary>
        internal override Vector2 HalfSize { get { var s = transform.lossyScale; float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); return new Vector2(r, r); } }
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D h) => h.collider;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        public const int DefaultRaycastLayers = -5;
        static Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();
        const float Touch = 0.01f;

        internal static void Reset() => contacts.Clear();

        static List<Collider2D> Colliders() =>
            Host.Live().SelectMany(g => g.components).OfType<Collider2D>().Where(c => c.Live).ToList();

        static bool InMask(Collider2D c, int mask) => (mask & (1 << c.gameObject.layer)) != 0;

        static bool Overlap(Collider2D a, Collider2D b, float margin)
        {
            Vector2 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
            return amin.x < bmax.x + margin && bmin.x < amax.x + margin && amin.y < bmax.y + margin && bmin.y < amax.y + margin;
        }

        internal static void Simulate(float dt)
        {
            var bodies = Host.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Rigidbody2D>()
                             .Where(b => !b.destroyed).ToList();
            foreach (var b in bodies)
            {
                if (b.bodyType == RigidbodyType2D.Dynamic) b.velocity += gravity * b.gravityScale * dt;
                if (b.bodyType != RigidbodyType2D.Static) b.transform.position += (Vector3)(b.velocity * dt);
            }
            var colliders = Colliders();
            // Bodies are pushed out of other dynamic bodies first and out of fixed colliders last,
            // so a body carrying another is not pressed into the ground under it.
            var fixedLast = colliders.OrderBy(c => IsDynamic(c.attachedRigidbody) ? 0 : 1).ToList();
            for (int pass = 0; pass < 2; pass++)
                foreach (var a in colliders)
                {
                    var body = a.attachedRigidbody;
                    if (a.isTrigger || body == null || body.bodyType != RigidbodyType2D.Dynamic) continue;
                    foreach (var b in fixedLast)
                        if (!b.isTrigger && b.attachedRigidbody != body && Overlap(a, b, 0)) PushOut(a, b, body);
                }
            SendContacts(colliders);
        }

        static void PushOut(Collider2D a, Collider2D b, Rigidbody2D body)
        {
            float left = a.Max.x - b.Min.x, right = b.Max.x - a.Min.x, down = a.Max.y - b.Min.y, up = b.Max.y - a.Min.y;
            float min = Mathf.Min(Mathf.Min(left, right), Mathf.Min(down, up));
            Vector3 p = body.transform.position;
            var v = body.velocity;
            var under = b.attachedRigidbody;
            var w = under != null && under.bodyType != RigidbodyType2D.Static ? under.velocity : Vector2.zero;
            if (min == up) { p.y += up; v.y = Mathf.Max(v.y, w.y); }
            else if (min == down) { p.y -= down; if (v.y > 0) v.y = 0; }
            else if (min == left) { p.x -= left; if (v.x > 0) v.x = 0; }
            else { p.x += right; if (v.x < 0) v.x = 0; }
            body.transform.position = p;
            body.velocity = v;
        }

        static void SendContacts(List<Collider2D> colliders)
        {
            var now = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject) continue;
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == null && rb == null || ra == rb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (trigger ? Overlap(a, b, 0) : IsDynamic(ra) || IsDynamic(rb) ? Overlap(a, b, Touch) : false)
                        now[(a, b)] = trigger;
                }
            foreach (var pair in now)
            {
                bool had = contacts.ContainsKey(pair.Key);
                if (pair.Value) { if (!had) Both(pair.Key, "OnTriggerEnter2D", true); else Both(pair.Key, "OnTriggerStay2D", true); }
                else Both(pair.Key, had ? "OnCollisionStay2D" : "OnCollisionEnter2D", false);
            }
            foreach (var pair in contacts)
                if (!now.ContainsKey(pair.Key) && !pair.Key.Item1.destroyed && !pair.Key.Item2.destroyed)
                    Both(pair.Key, pair.Value ? "OnTriggerExit2D" : "OnCollisionExit2D", pair.Value);
            contacts = now;
        }

        static bool IsDynamic(Rigidbody2D b) => b != null && b.bodyType == RigidbodyType2D.Dynamic;

        static void Both((Collider2D a, Collider2D b) pair, string message, bool trigger)
        {
            One(pair.a, pair.b, message, trigger);
            One(pair.b, pair.a, message, trigger);
        }

        static void One(Collider2D self, Collider2D other, string message, bool trigger)
        {
            if (self.destroyed || other.destroyed || !self.gameObject.activeInHierarchy) return;
            object arg = trigger ? other : new Collision2D { collider = other };
            Host.SendToObject(self.gameObject, message, arg);
            var body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) Host.SendToObject(body.gameObject, message, arg);
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            foreach (var c in Colliders())
            {
                if (!InMask(c, layerMask)) continue;
                Vector2 min = c.Min, max = c.Max;
                var nearest = new Vector2(Mathf.Clamp(point.x, min.x, max.x), Mathf.Clamp(point.y, min.y, max.y));
                if ((nearest - point).magnitude <= radius) return c;
            }
            return null;
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
        {
            var best = new RaycastHit2D();
            float bestT = float.MaxValue;
            Vector2 d = end - start;
            foreach (var c in Colliders())
            {
                if (!InMask(c, layerMask)) continue;
                float t0 = 0, t1 = 1;
                if (!Slab(start.x, d.x, c.Min.x, c.Max.x, ref t0, ref t1) || !Slab(start.y, d.y, c.Min.y, c.Max.y, ref t0, ref t1)) continue;
                if (t0 < bestT) { bestT = t0; best = new RaycastHit2D { collider = c }; }
            }
            return best;
        }

        static bool Slab(float s, float d, float min, float max, ref float t0, ref float t1)
        {
            if (Mathf.Abs(d) < 1e-7f) return s >= min && s <= max;
            float a = (min - s) / d, b = (max - s) / d;
            if (a > b) { var x = a; a = b; b = x; }
            t0 = Mathf.Max(t0, a); t1 = Mathf.Min(t1, b);
            return t0 <= t1;
        }
    }
}
