// Stand-in for the Unity engine (not Unity's code): plain 2D physics, written from how the game's scripts
// call it and from the engine's documented behaviour. Bodies move by their velocity each fixed step (gravity
// and forces for dynamic bodies); colliders are simple shapes (box, circle; capsule and polygon as boxes);
// each step compares them and sends trigger or collision messages. The one response: a dynamic body stops
// against a solid collider that it would enter.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public class Rigidbody2D : Component
    {
        RigidbodyType2D type = RigidbodyType2D.Dynamic;
        Vector2 linear;
        float angular;
        float bodyMass = 1f, linearDrag;
        Vector2 pendingForce;
        bool moveTo, turnTo;
        Vector2 moveTarget;
        float turnTarget;

        public float gravityScale { get; set; } = 1f;
        public bool simulated { get; set; } = true;
        public float mass { get { return bodyMass; } set { bodyMass = Math.Max(value, 0.0001f); } }
        public float drag { get { return linearDrag; } set { linearDrag = Math.Max(value, 0f); } }

        public RigidbodyType2D bodyType
        {
            get { return type; }
            set
            {
                type = value;
                if (type == RigidbodyType2D.Static) { linear = Vector2.zero; angular = 0f; pendingForce = Vector2.zero; }
            }
        }
        public bool isKinematic
        {
            get { return type == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        /// <summary>A static body has no velocity: setting one is ignored.</summary>
        public Vector2 velocity
        {
            get { return linear; }
            set { if (type != RigidbodyType2D.Static) linear = value; }
        }
        /// <summary>Degrees per second.</summary>
        public float angularVelocity
        {
            get { return angular; }
            set { if (type != RigidbodyType2D.Static) angular = value; }
        }

        /// <summary>The transform's position in the plane; setting it keeps the transform's z.</summary>
        public Vector2 position
        {
            get { return transform.position; }
            set { Vector3 p = transform.position; transform.position = new Vector3(value.x, value.y, p.z); }
        }
        /// <summary>The transform's rotation about z, in degrees.</summary>
        public float rotation
        {
            get { return transform.eulerAngles.z; }
            set { Vector3 e = transform.eulerAngles; transform.rotation = Quaternion.Euler(e.x, e.y, value); }
        }

        /// <summary>The body reaches this position in the next physics step.</summary>
        public void MovePosition(Vector2 position) { moveTo = true; moveTarget = position; }
        /// <summary>The body reaches this angle (degrees) in the next physics step.</summary>
        public void MoveRotation(float angle) { turnTo = true; turnTarget = angle; }

        /// <summary>Only a dynamic body takes forces: a force acts over the next step, an impulse changes the velocity at once.</summary>
        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (type != RigidbodyType2D.Dynamic) return;
            if (mode == ForceMode2D.Impulse) linear += force / bodyMass;
            else pendingForce += force;
        }

        internal void Step(float dt, Vector2 gravity)
        {
            if (type == RigidbodyType2D.Static) { moveTo = turnTo = false; pendingForce = Vector2.zero; return; }
            if (type == RigidbodyType2D.Dynamic)
            {
                linear += (gravity * gravityScale + pendingForce / bodyMass) * dt;
                if (linearDrag > 0f) linear *= 1f / (1f + dt * linearDrag);
            }
            pendingForce = Vector2.zero;

            Vector3 p = transform.position;
            Vector2 next = moveTo ? moveTarget : new Vector2(p.x + linear.x * dt, p.y + linear.y * dt);
            moveTo = false;
            if (next.x != p.x || next.y != p.y)
            {
                transform.position = new Vector3(next.x, next.y, p.z);
                // A dynamic body stops against a solid collider that it would enter, touching it, its velocity into it zeroed.
                if (type == RigidbodyType2D.Dynamic && Physics2D.Blocked(this, p))
                {
                    transform.position = new Vector3(next.x, p.y, p.z);
                    bool blockedX = Physics2D.Blocked(this, p);
                    float x = blockedX ? Physics2D.TouchPoint(this, p, new Vector3(next.x, p.y, p.z)).x : next.x;
                    Vector3 mid = new Vector3(x, p.y, p.z);
                    transform.position = new Vector3(x, next.y, p.z);
                    bool blockedY = Physics2D.Blocked(this, mid);
                    float y = blockedY ? Physics2D.TouchPoint(this, mid, new Vector3(x, next.y, p.z)).y : next.y;
                    transform.position = new Vector3(x, y, p.z);
                    if (blockedX) linear.x = 0f;
                    if (blockedY) linear.y = 0f;
                }
            }

            if (turnTo) rotation = turnTarget;
            else if (angular != 0f) rotation = rotation + angular * dt;
            turnTo = false;
        }
    }

    /// <summary>A collider's shape in the world: a circle, or a box with its own axes.</summary>
    internal struct Shape
    {
        public bool none, circle;
        public Vector2 center, half, ax, ay;
        public float radius;

        public static Shape None { get { return new Shape { none = true }; } }

        public static Shape Circle(Transform t, Vector2 localCenter, float localRadius)
        {
            Vector3 s = t.lossyScale;
            return new Shape { circle = true, center = t.TransformPoint(localCenter), radius = Math.Abs(localRadius) * Math.Max(Math.Abs(s.x), Math.Abs(s.y)) };
        }

        public static Shape Box(Transform t, Vector2 localCenter, Vector2 localSize)
        {
            Vector3 s = t.lossyScale;
            Vector3 r = t.rotation * Vector3.right;
            Vector2 x = new Vector2(r.x, r.y);
            x = x.sqrMagnitude > 1e-12f ? x.normalized : new Vector2(1f, 0f);
            return new Shape
            {
                center = t.TransformPoint(localCenter),
                half = new Vector2(Math.Abs(localSize.x * s.x) * 0.5f, Math.Abs(localSize.y * s.y) * 0.5f),
                ax = x,
                ay = new Vector2(-x.y, x.x),
            };
        }

        /// <summary>Half size of the axis-aligned box around the shape.</summary>
        public Vector2 Extents
        {
            get
            {
                if (none) return Vector2.zero;
                if (circle) return new Vector2(radius, radius);
                return new Vector2(Math.Abs(ax.x) * half.x + Math.Abs(ay.x) * half.y, Math.Abs(ax.y) * half.x + Math.Abs(ay.y) * half.y);
            }
        }

        public Vector2 ToLocal(Vector2 p) { Vector2 d = p - center; return new Vector2(Vector2.Dot(d, ax), Vector2.Dot(d, ay)); }
        public Vector2 ToWorld(Vector2 l) { return center + ax * l.x + ay * l.y; }

        public bool Contains(Vector2 p)
        {
            if (none) return false;
            if (circle) return (p - center).sqrMagnitude <= radius * radius;
            Vector2 l = ToLocal(p);
            return Math.Abs(l.x) <= half.x && Math.Abs(l.y) <= half.y;
        }

        /// <summary>The point of a box nearest to p (p itself when inside).</summary>
        public Vector2 Closest(Vector2 p)
        {
            Vector2 l = ToLocal(p);
            return ToWorld(new Vector2(Mathf.Clamp(l.x, -half.x, half.x), Mathf.Clamp(l.y, -half.y, half.y)));
        }

        public static bool Overlap(Shape a, Shape b)
        {
            if (a.none || b.none) return false;
            if (a.circle && b.circle)
            {
                float r = a.radius + b.radius;
                return (a.center - b.center).sqrMagnitude <= r * r;
            }
            if (a.circle) return (b.Closest(a.center) - a.center).sqrMagnitude <= a.radius * a.radius;
            if (b.circle) return (a.Closest(b.center) - b.center).sqrMagnitude <= b.radius * b.radius;
            // Separating axes: the two axes of each box.
            Vector2 d = b.center - a.center;
            foreach (Vector2 axis in new[] { a.ax, a.ay, b.ax, b.ay })
            {
                float ra = a.half.x * Math.Abs(Vector2.Dot(a.ax, axis)) + a.half.y * Math.Abs(Vector2.Dot(a.ay, axis));
                float rb = b.half.x * Math.Abs(Vector2.Dot(b.ax, axis)) + b.half.y * Math.Abs(Vector2.Dot(b.ay, axis));
                if (Math.Abs(Vector2.Dot(d, axis)) > ra + rb) return false;
            }
            return true;
        }

        /// <summary>A contact point of two overlapping shapes and the normal pointing from other towards self.</summary>
        public static void Contact(Shape self, Shape other, out Vector2 point, out Vector2 normal)
        {
            if (self.circle && other.circle)
            {
                Vector2 d = self.center - other.center;
                normal = d.sqrMagnitude > 1e-12f ? d.normalized : Vector2.up;
                point = ((self.center - normal * self.radius) + (other.center + normal * other.radius)) * 0.5f;
                return;
            }
            if (self.circle)
            {
                Vector2 q = other.Closest(self.center);
                Vector2 d = self.center - q;
                if (d.sqrMagnitude > 1e-12f) { normal = d.normalized; point = q; return; }
                Vector2 l = other.ToLocal(self.center);
                normal = other.half.x - Math.Abs(l.x) < other.half.y - Math.Abs(l.y) ? other.ax * Sign(l.x) : other.ay * Sign(l.y);
                point = self.center;
                return;
            }
            if (other.circle)
            {
                Contact(other, self, out point, out normal);
                normal = -normal;
                return;
            }
            // Two boxes: the middle of the overlap of their axis-aligned bounds, along the axis of least overlap.
            Vector2 ea = self.Extents, eb = other.Extents;
            float minX = Math.Max(self.center.x - ea.x, other.center.x - eb.x), maxX = Math.Min(self.center.x + ea.x, other.center.x + eb.x);
            float minY = Math.Max(self.center.y - ea.y, other.center.y - eb.y), maxY = Math.Min(self.center.y + ea.y, other.center.y + eb.y);
            point = new Vector2((minX + maxX) * 0.5f, (minY + maxY) * 0.5f);
            normal = maxX - minX < maxY - minY
                ? new Vector2(Sign(self.center.x - other.center.x), 0f)
                : new Vector2(0f, Sign(self.center.y - other.center.y));
        }

        /// <summary>Where a ray (unit or zero direction) first meets the shape; a ray starting inside hits at once.</summary>
        public bool Ray(Vector2 origin, Vector2 dir, float maxDistance, out float distance, out Vector2 normal)
        {
            distance = 0f; normal = Vector2.zero;
            if (none) return false;
            if (Contains(origin)) { normal = -dir; return true; }
            if (dir.sqrMagnitude == 0f) return false;
            if (circle)
            {
                Vector2 m = origin - center;
                float b = Vector2.Dot(m, dir), c = Vector2.Dot(m, m) - radius * radius;
                if (b > 0f) return false;
                float disc = b * b - c;
                if (disc < 0f) return false;
                float t = Math.Max(0f, -b - (float)Math.Sqrt(disc));
                if (t > maxDistance) return false;
                distance = t;
                normal = (origin + dir * t - center).normalized;
                return true;
            }
            Vector2 o = ToLocal(origin), d = new Vector2(Vector2.Dot(dir, ax), Vector2.Dot(dir, ay));
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            Vector2 nLocal = Vector2.zero;
            for (int i = 0; i < 2; i++)
            {
                float oi = i == 0 ? o.x : o.y, di = i == 0 ? d.x : d.y, hi = i == 0 ? half.x : half.y;
                if (Math.Abs(di) < 1e-9f)
                {
                    if (Math.Abs(oi) > hi) return false;
                    continue;
                }
                float near = ((di > 0f ? -hi : hi) - oi) / di, far = ((di > 0f ? hi : -hi) - oi) / di;
                if (near > tMin) { tMin = near; nLocal = i == 0 ? new Vector2(di > 0f ? -1f : 1f, 0f) : new Vector2(0f, di > 0f ? -1f : 1f); }
                if (far < tMax) tMax = far;
            }
            if (tMin > tMax || tMax < 0f || tMin > maxDistance) return false;
            distance = Math.Max(0f, tMin);
            normal = ax * nLocal.x + ay * nLocal.y;
            return true;
        }

        static float Sign(float v) { return v >= 0f ? 1f : -1f; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        /// <summary>The Rigidbody2D on this object or the nearest parent, or null.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get { return destroyed || owner == null ? null : GetComponentInParent<Rigidbody2D>(); }
        }

        /// <summary>The world-space box around the collider's shape.</summary>
        public Bounds bounds
        {
            get
            {
                Shape s = WorldShape();
                Vector3 p = transform.position;
                if (s.none) return new Bounds(new Vector3(p.x, p.y, p.z), Vector3.zero);
                Vector2 e = s.Extents;
                return new Bounds(new Vector3(s.center.x, s.center.y, p.z), new Vector3(e.x * 2f, e.y * 2f, 0f));
            }
        }

        internal virtual Shape WorldShape() { return Shape.None; }

        /// <summary>The part of this collider that touches another shape; most colliders are one shape.</summary>
        internal virtual bool Touching(Shape other, out Shape part)
        {
            part = WorldShape();
            return Shape.Overlap(part, other);
        }
        /// <summary>Each solid piece of this collider that touches another shape: a tilemap's are its cells.</summary>
        internal virtual System.Collections.Generic.IEnumerable<Shape> Pieces(Shape other)
        {
            if (Touching(other, out Shape part)) yield return part;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
        internal override Shape WorldShape() { return Shape.Box(transform, offset, size); }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal override Shape WorldShape() { return Shape.Circle(transform, offset, radius); }
    }

    /// <summary>Its shape here is the box of its size.</summary>
    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(0.5f, 1f);
        internal override Shape WorldShape() { return Shape.Box(transform, offset, size); }
    }

    /// <summary>One outline of local points; its shape here is the box around them.</summary>
    public class PolygonCollider2D : Collider2D
    {
        Vector2[] path = new Vector2[0];

        public Vector2[] points
        {
            get { return (Vector2[])path.Clone(); }
            set { path = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        }
        public Vector2[] GetPath(int index)
        {
            if (index != 0) throw new ArgumentOutOfRangeException(nameof(index), "Path " + index + " does not exist.");
            return points;
        }

        internal override Shape WorldShape()
        {
            if (path.Length == 0) return Shape.None;
            Vector2 lo = path[0], hi = path[0];
            foreach (Vector2 p in path) { lo = Vector2.Min(lo, p); hi = Vector2.Max(hi, p); }
            return Shape.Box(transform, offset + (lo + hi) * 0.5f, hi - lo);
        }
    }

    public struct ContactPoint2D
    {
        internal Vector2 contactPoint, contactNormal;
        public Vector2 point { get { return contactPoint; } }
        /// <summary>Points from the other collider towards the one receiving the message.</summary>
        public Vector2 normal { get { return contactNormal; } }
    }

    /// <summary>What a collision message tells one side about the other.</summary>
    public class Collision2D
    {
        internal Collider2D self, other;
        internal Rigidbody2D otherBody;
        internal ContactPoint2D[] points = new ContactPoint2D[0];
        internal Vector2 relative;

        /// <summary>The other collider.</summary>
        public Collider2D collider { get { return other; } }
        /// <summary>This side's collider.</summary>
        public Collider2D otherCollider { get { return self; } }
        /// <summary>The other collider's Rigidbody2D, or null.</summary>
        public Rigidbody2D rigidbody { get { return otherBody; } }
        /// <summary>The other side's object: its Rigidbody2D's object if it has one, else its collider's.</summary>
        public GameObject gameObject { get { return otherBody != null ? otherBody.gameObject : other.gameObject; } }
        public Transform transform { get { return gameObject.transform; } }
        /// <summary>The other body's velocity minus this body's.</summary>
        public Vector2 relativeVelocity { get { return relative; } }
        public ContactPoint2D[] contacts { get { return (ContactPoint2D[])points.Clone(); } }
        public int contactCount { get { return points.Length; } }
        public ContactPoint2D GetContact(int index)
        {
            if (index < 0 || index >= points.Length) throw new ArgumentOutOfRangeException(nameof(index), "Contact index " + index + " is out of range (" + points.Length + " contacts).");
            return points[index];
        }
    }

    public struct RaycastHit2D
    {
        internal Collider2D hitCollider;
        internal Vector2 hitPoint, hitNormal;
        internal float hitDistance;

        public Collider2D collider { get { return hitCollider; } }
        public Vector2 point { get { return hitPoint; } }
        public Vector2 normal { get { return hitNormal; } }
        public float distance { get { return hitDistance; } }
        public Rigidbody2D rigidbody { get { return hitCollider != null ? hitCollider.attachedRigidbody : null; } }
        /// <summary>The hit collider's Rigidbody2D's transform if it has one, else the collider's.</summary>
        public Transform transform
        {
            get
            {
                if (hitCollider == null) return null;
                Rigidbody2D body = hitCollider.attachedRigidbody;
                return body != null ? body.transform : hitCollider.transform;
            }
        }

        public static implicit operator bool(RaycastHit2D hit) { return hit.hitCollider != null; }
    }

    public struct LayerMask
    {
        int mask;
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public int value { get { return mask; } set { mask = value; } }

        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }

        public static string LayerToName(int layer) { return layer >= 0 && layer < names.Length ? names[layer] : ""; }
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            return Array.IndexOf(names, layerName);
        }
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string n in layerNames ?? new string[0])
            {
                int layer = NameToLayer(n);
                if (layer >= 0) m |= 1 << layer;
            }
            return m;
        }
    }

    public static class Physics2D
    {
        // Queries look at every layer but "Ignore Raycast" (2) unless told otherwise.
        const int DefaultRaycastLayers = ~(1 << 2);
        static readonly Vector2 defaultGravity = new Vector2(0f, -9.81f);

        public static Vector2 gravity { get; set; } = defaultGravity;

        static readonly HashSet<Pair> ignoredPairs = new HashSet<Pair>();
        static readonly bool[,] ignoredLayers = new bool[32, 32];
        static Dictionary<Pair, Touch> touching = new Dictionary<Pair, Touch>();

        /// <summary>Two colliders, in either order, compared by reference.</summary>
        readonly struct Pair : IEquatable<Pair>
        {
            public readonly Collider2D a, b;
            public Pair(Collider2D a, Collider2D b) { this.a = a; this.b = b; }
            public bool Equals(Pair o)
            {
                return ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b) || ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a);
            }
            public override bool Equals(object o) { return o is Pair p && Equals(p); }
            public override int GetHashCode() { return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b); }
        }

        /// <summary>One touching pair as found in a step; the contact is as seen from a.</summary>
        sealed class Touch
        {
            public Collider2D a, b;
            public Rigidbody2D bodyA, bodyB;
            public bool trigger;
            public Vector2 point, normal;
        }

        struct Entry
        {
            public Collider2D collider;
            public Rigidbody2D body;
            public Shape shape;
            public float minX, maxX;
        }

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2) { IgnoreCollision(collider1, collider2, true); }
        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore)
        {
            if (collider1 == null) throw new ArgumentNullException(nameof(collider1), "Collider A cannot be NULL.");
            if (collider2 == null) throw new ArgumentNullException(nameof(collider2), "Collider B cannot be NULL.");
            if (ignore) ignoredPairs.Add(new Pair(collider1, collider2));
            else ignoredPairs.Remove(new Pair(collider1, collider2));
        }

        public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            if (layer1 < 0 || layer1 > 31) throw new ArgumentOutOfRangeException(nameof(layer1), "layer1 is out of range. Layer numbers must be in the range 0 to 31.");
            if (layer2 < 0 || layer2 > 31) throw new ArgumentOutOfRangeException(nameof(layer2), "layer2 is out of range. Layer numbers must be in the range 0 to 31.");
            ignoredLayers[layer1, layer2] = ignore;
            ignoredLayers[layer2, layer1] = ignore;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            return OverlapCircleAll(point, radius, layerMask).FirstOrDefault();
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            Shape circle = new Shape { circle = true, center = point, radius = Math.Abs(radius) };
            return Colliders(layerMask).Where(e => Shape.Overlap(circle, e.shape)).Select(e => e.collider).ToArray();
        }

        /// <summary>The nearest hit along the ray; a default (false) hit when there is none.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D[] hits = RaycastAll(origin, direction, distance, layerMask);
            return hits.Length > 0 ? hits[0] : default(RaycastHit2D);
        }

        /// <summary>Every collider along the ray, nearest first. A collider holding the origin is hit at distance 0.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 dir = direction.sqrMagnitude > 0f ? direction.normalized : Vector2.zero;
            if (distance < 0f) distance = Mathf.Infinity;
            var hits = new List<RaycastHit2D>();
            foreach (Entry e in Colliders(layerMask))
            {
                if (!e.shape.Ray(origin, dir, distance, out float d, out Vector2 n)) continue;
                hits.Add(new RaycastHit2D { hitCollider = e.collider, hitDistance = d, hitNormal = n, hitPoint = origin + dir * d });
            }
            return hits.OrderBy(h => h.hitDistance).ToArray();
        }

        /// <summary>Enabled colliders on active objects, whose body (if any) is simulated.</summary>
        static List<Entry> Colliders(int layerMask)
        {
            var found = new List<Entry>();
            foreach (GameObject go in Engine.Live())
            {
                if (!go.activeInHierarchy || ((1 << go.layer) & layerMask) == 0) continue;
                foreach (Component c in go.components.ToList())
                {
                    if (!(c is Collider2D col) || col.destroyed || !col.enabled) continue;
                    Rigidbody2D body = col.attachedRigidbody;
                    if (body != null && !body.simulated) continue;
                    Shape s = col.WorldShape();
                    if (s.none) continue;
                    Vector2 ext = s.Extents;
                    found.Add(new Entry { collider = col, body = body, shape = s, minX = s.center.x - ext.x, maxX = s.center.x + ext.x });
                }
            }
            return found;
        }

        /// <summary>Whether the body's solid colliders, where they stand now, enter a solid collider: one they did not
        /// overlap at the position it came from, or one they only touched there and now press into.</summary>
        internal static bool Blocked(Rigidbody2D body, Vector3 from)
        {
            var mine = body.GetComponents<Collider2D>().Where(c => c.enabled && !c.isTrigger).ToList();
            if (mine.Count == 0) return false;
            var others = (solids ?? Colliders(-1)).Where(e => !e.collider.isTrigger && !ReferenceEquals(e.body, body) && !e.collider.destroyed && e.collider.enabled).ToList();
            var now = Depths(mine, others);
            if (now.Count == 0) return false;
            Vector3 at = body.transform.position;
            body.transform.position = from;
            var before = Depths(mine, others);
            body.transform.position = at;
            // Entering: a new overlap, or a resting contact pressed deeper than the skin.
            foreach (var kv in now)
            {
                if (!before.TryGetValue(kv.Key, out float was)) return true;
                if (was < 0.1f && kv.Value > Math.Max(was, 0.01f) + 1e-5f) return true;
            }
            return false;
        }
        // How deep each of the body's colliders is in each solid collider it touches: in a tilemap, in its deepest cell.
        static Dictionary<Pair, float> Depths(List<Collider2D> mine, List<Entry> others)
        {
            var d = new Dictionary<Pair, float>();
            foreach (Collider2D c in mine)
            {
                Shape a = c.WorldShape();
                Vector2 ea = a.Extents;
                foreach (Entry e in others)
                {
                    Pair pair = new Pair(c, e.collider);
                    if (ignoredPairs.Contains(pair) || ignoredLayers[c.owner.layer & 31, e.collider.owner.layer & 31]) continue;
                    foreach (Shape b in e.collider.Pieces(a))
                    {
                        Vector2 eb = b.Extents, dc = b.center - a.center;
                        float depth = Math.Min(ea.x + eb.x - Math.Abs(dc.x), ea.y + eb.y - Math.Abs(dc.y));
                        d[pair] = d.TryGetValue(pair, out float deeper) ? Math.Max(depth, deeper) : depth;
                    }
                }
            }
            return d;
        }
        /// <summary>The first point from a towards b where the body would be blocked: touching, not short of it.</summary>
        internal static Vector3 TouchPoint(Rigidbody2D body, Vector3 a, Vector3 b)
        {
            float lo = 0f, hi = 1f;
            for (int i = 0; i < 30; i++)
            {
                float m = (lo + hi) * 0.5f;
                body.transform.position = Vector3.Lerp(a, b, m);
                if (Blocked(body, a)) hi = m; else lo = m;
            }
            return Vector3.Lerp(a, b, hi);
        }

        /// <summary>Forgets ignored pairs and layers, touching pairs and a changed gravity: a fresh start.</summary>
        internal static void ResetIgnores()
        {
            ignoredPairs.Clear();
            Array.Clear(ignoredLayers, 0, ignoredLayers.Length);
            touching.Clear();
            gravity = defaultGravity;
        }

        // The colliders of the step being simulated, found once for the bodies that it moves.
        static List<Entry> solids;

        /// <summary>One fixed step: move the bodies, then find the touching pairs and send their messages.</summary>
        internal static void Simulate(float dt)
        {
            solids = Colliders(-1);
            foreach (GameObject go in Engine.Live())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToList())
                    if (c is Rigidbody2D body && !body.destroyed && body.simulated) body.Step(dt, gravity);
            }
            solids = null;

            ignoredPairs.RemoveWhere(p => p.a.destroyed || p.b.destroyed);
            List<Entry> all = Colliders(-1).OrderBy(e => e.minX).ToList();
            var now = new Dictionary<Pair, Touch>();
            for (int i = 0; i < all.Count; i++)
            {
                Entry a = all[i];
                for (int j = i + 1; j < all.Count && all[j].minX <= a.maxX; j++)
                {
                    Entry b = all[j];
                    if (a.body == null && b.body == null) continue;
                    if (a.body != null && ReferenceEquals(a.body, b.body)) continue;
                    RigidbodyType2D ta = a.body == null ? RigidbodyType2D.Static : a.body.bodyType;
                    RigidbodyType2D tb = b.body == null ? RigidbodyType2D.Static : b.body.bodyType;
                    if (ta == RigidbodyType2D.Static && tb == RigidbodyType2D.Static) continue;
                    bool trigger = a.collider.isTrigger || b.collider.isTrigger;
                    // Solid contacts need a dynamic body on one side; triggers need only a body.
                    if (!trigger && ta != RigidbodyType2D.Dynamic && tb != RigidbodyType2D.Dynamic) continue;
                    var pair = new Pair(a.collider, b.collider);
                    if (ignoredPairs.Contains(pair) || ignoredLayers[a.collider.owner.layer & 31, b.collider.owner.layer & 31]) continue;
                    if (!a.collider.Touching(b.shape, out Shape sa) || !b.collider.Touching(sa, out Shape sb)) continue;
                    var touch = new Touch { a = a.collider, b = b.collider, bodyA = a.body, bodyB = b.body, trigger = trigger };
                    if (!trigger) Shape.Contact(sa, sb, out touch.point, out touch.normal);
                    now[pair] = touch;
                }
            }

            var exits = new List<Touch>();
            var enters = new List<Touch>();
            var stays = new List<Touch>();
            foreach (var kv in touching)
            {
                if (!now.TryGetValue(kv.Key, out Touch t) || t.trigger != kv.Value.trigger) exits.Add(kv.Value);
            }
            foreach (var kv in now)
            {
                if (touching.TryGetValue(kv.Key, out Touch before) && before.trigger == kv.Value.trigger) stays.Add(kv.Value);
                else enters.Add(kv.Value);
            }
            touching = now;

            foreach (Touch t in exits) Dispatch(t, "Exit");
            foreach (Touch t in enters) Dispatch(t, "Enter");
            foreach (Touch t in stays) Dispatch(t, "Stay");
        }

        static void Dispatch(Touch t, string phase)
        {
            if (t.trigger)
            {
                Deliver(t.a, t.bodyA, "OnTrigger" + phase + "2D", t.b, t.bodyB, () => t.b);
                Deliver(t.b, t.bodyB, "OnTrigger" + phase + "2D", t.a, t.bodyA, () => t.a);
            }
            else
            {
                bool withContact = phase != "Exit";
                Deliver(t.a, t.bodyA, "OnCollision" + phase + "2D", t.b, t.bodyB, () => Describe(t.a, t.bodyA, t.b, t.bodyB, withContact, t.point, t.normal));
                Deliver(t.b, t.bodyB, "OnCollision" + phase + "2D", t.a, t.bodyA, () => Describe(t.b, t.bodyB, t.a, t.bodyA, withContact, t.point, -t.normal));
            }
        }

        static Collision2D Describe(Collider2D self, Rigidbody2D selfBody, Collider2D other, Rigidbody2D otherBody, bool withContact, Vector2 point, Vector2 normal)
        {
            Vector2 vSelf = selfBody != null ? selfBody.velocity : Vector2.zero;
            Vector2 vOther = otherBody != null ? otherBody.velocity : Vector2.zero;
            return new Collision2D
            {
                self = self,
                other = other,
                otherBody = otherBody,
                relative = vOther - vSelf,
                // Adding zero turns a negative zero (from negating the normal) into a plain zero.
                points = withContact ? new[] { new ContactPoint2D { contactPoint = point, contactNormal = new Vector2(normal.x + 0f, normal.y + 0f) } } : new ContactPoint2D[0],
            };
        }

        /// <summary>
        /// Sends a message to the scripts on the collider's object and, when different, on its body's object.
        /// As documented for Unity, these messages also reach disabled behaviours (on active objects), so a
        /// script can enable itself in response. An exit caused by the other side's destruction is delivered
        /// with that side still readable, as Unity delivers it while destroying.
        /// </summary>
        static void Deliver(Collider2D self, Rigidbody2D selfBody, string message, Collider2D other, Rigidbody2D otherBody, Func<object> argument)
        {
            var targets = new List<GameObject>();
            if (!self.destroyed && self.owner != null && !self.owner.destroyed) targets.Add(self.owner);
            if (selfBody != null && !selfBody.destroyed && selfBody.owner != null && !selfBody.owner.destroyed && !targets.Contains(selfBody.owner))
                targets.Add(selfBody.owner);
            if (targets.Count == 0) return;

            object arg = null;
            foreach (GameObject go in targets)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (mb.destroyed || !mb.awoken || go.destroyed || !go.activeInHierarchy) continue;
                    if (Engine.FindMethod(mb.GetType(), message, 1) == null) continue;
                    if (arg == null) arg = argument();
                    List<Object> revived = Revive(other, otherBody);
                    try { Engine.Send(mb, message, arg); }
                    finally { foreach (Object o in revived) o.destroyed = true; }
                }
            }
        }

        static List<Object> Revive(Collider2D collider, Rigidbody2D body)
        {
            var revived = new List<Object>();
            void Mark(Object o) { if (!(o is null) && o.destroyed) { o.destroyed = false; revived.Add(o); } }
            void MarkObject(GameObject go)
            {
                if (go is null || !go.destroyed) return;
                Mark(go);
                foreach (Component c in go.components) Mark(c);
            }
            Mark(collider);
            MarkObject(collider.owner);
            if (!(body is null)) { Mark(body); MarkObject(body.owner); }
            return revived;
        }
    }
}

namespace UnityEngine.Tilemaps
{
    /// <summary>One box per cell that holds a tile on the Tilemap of its object; a contact is made with the box
    /// around the touched cells.</summary>
    public class TilemapCollider2D : Collider2D
    {
        System.Collections.Generic.IEnumerable<Shape> Cells()
        {
            Tilemap map = GetComponent<Tilemap>();
            if (map == null) yield break;
            // The map from cells to the world is affine: three points of it place every cell.
            Vector3 o = map.CellToWorld(Vector3Int.zero), ex = map.CellToWorld(new Vector3Int(1, 0, 0)) - o, ey = map.CellToWorld(new Vector3Int(0, 1, 0)) - o;
            foreach (Vector3Int c in map.Cells())
            {
                Vector3 lo = o + ex * c.x + ey * c.y, hi = lo + ex + ey;
                yield return Around(new Vector2(Math.Min(lo.x, hi.x), Math.Min(lo.y, hi.y)), new Vector2(Math.Max(lo.x, hi.x), Math.Max(lo.y, hi.y)));
            }
        }
        static Shape Around(Vector2 lo, Vector2 hi)
        {
            return new Shape { center = (lo + hi) * 0.5f, half = (hi - lo) * 0.5f, ax = new Vector2(1f, 0f), ay = new Vector2(0f, 1f) };
        }
        static bool Span(System.Collections.Generic.IEnumerable<Shape> cells, out Shape around)
        {
            bool any = false;
            Vector2 lo = Vector2.zero, hi = Vector2.zero;
            foreach (Shape c in cells)
            {
                Vector2 a = c.center - c.half, b = c.center + c.half;
                if (!any) { lo = a; hi = b; any = true; } else { lo = Vector2.Min(lo, a); hi = Vector2.Max(hi, b); }
            }
            around = any ? Around(lo, hi) : Shape.None;
            return any;
        }
        internal override Shape WorldShape() { Span(Cells(), out Shape s); return s; }
        internal override bool Touching(Shape other, out Shape part) { return Span(Pieces(other), out part); }
        internal override System.Collections.Generic.IEnumerable<Shape> Pieces(Shape other) { return Cells().Where(c => Shape.Overlap(c, other)); }
    }
}
