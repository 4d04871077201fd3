// Stand-in for Unity's 2D physics: Rigidbody2D, BoxCollider2D (a box turning with its object's z rotation),
// CircleCollider2D, the fixed step with its trigger and collision messages, and the Physics2D queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class PhysicsMaterial2D : Object
    {
        public float friction = 0.4f;
        public PhysicsMaterial2D(string name) { this.name = name; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        /// <summary>Host-facing: a kinematic body moves by its velocity alone and is never pushed.</summary>
        public bool isKinematic;
        public PhysicsMaterial2D sharedMaterial;
    }

    public class Collision2D
    {
        /// <summary>
        /// Only the other object is carried; Unity's Collision2D also gives contacts, the relative
        /// velocity, the collider and the rigidbody.
        /// </summary>
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit2D
    {
        /// <summary>
        /// Unity's hit also reports the point, distance, fraction and rigidbody; only the collider
        /// and normal exist here.
        /// </summary>
        public Collider2D collider { get; internal set; }
        public Vector2 normal { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy && !gameObject.isAsset;
        internal Rigidbody2D Body => GetComponentInParent<Rigidbody2D>();
        internal Vector2 Center => transform.TransformPoint(offset);

        public Bounds bounds
        {
            get
            {
                Vector2 e = Extents();
                return new Bounds(Center, new Vector3(e.x * 2, e.y * 2, 0));
            }
        }

        /// <summary>The half size of the world-space box around the shape.</summary>
        internal abstract Vector2 Extents();
        /// <summary>The shape's own axes (a box's two, none for a circle) and its half sizes along them.</summary>
        internal abstract Vector2[] Axes();
        internal abstract float Project(Vector2 axis, out float center);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal Vector2 Half
        {
            get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2); }
        }

        internal override Vector2[] Axes()
        {
            float a = transform.worldAngle;
            return new[] { (Vector2)Transform.Rotated(Vector2.right, a), (Vector2)Transform.Rotated(Vector2.up, a) };
        }

        internal override Vector2 Extents()
        {
            Vector2[] axes = Axes();
            Vector2 h = Half;
            return new Vector2(Math.Abs(axes[0].x) * h.x + Math.Abs(axes[1].x) * h.y, Math.Abs(axes[0].y) * h.x + Math.Abs(axes[1].y) * h.y);
        }

        internal override float Project(Vector2 axis, out float center)
        {
            Vector2[] axes = Axes();
            Vector2 h = Half;
            center = Vector2.Dot(Center, axis);
            return Math.Abs(Vector2.Dot(axes[0], axis)) * h.x + Math.Abs(Vector2.Dot(axes[1], axis)) * h.y;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
        internal override Vector2[] Axes() => new Vector2[0];
        internal override Vector2 Extents() => new Vector2(WorldRadius, WorldRadius);
        internal override float Project(Vector2 axis, out float center)
        {
            center = Vector2.Dot(Center, axis);
            return WorldRadius;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Gravity is fixed here, with no settable Physics2D.gravity; Unity's default (0, -9.81)
        /// can be changed.
        /// </summary>
        private const float Gravity = -9.81f;
        private static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        /// <summary>The project's layer collision matrix: kept across scenes.</summary>
        private static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        private static HashSet<(Collider2D, Collider2D)> triggers = new HashSet<(Collider2D, Collider2D)>();
        private static HashSet<(GameObject, GameObject)> contacts = new HashSet<(GameObject, GameObject)>();

        internal static void Clear()
        {
            ignored.Clear();
            triggers.Clear();
            contacts.Clear();
        }

        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true) => Ignore(ignored, a, b, ignore);

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) => Ignore(ignoredLayers, layer1, layer2, ignore);

        private static void Ignore<T>(HashSet<(T, T)> pairs, T a, T b, bool ignore)
        {
            if (ignore) { pairs.Add((a, b)); pairs.Add((b, a)); }
            else { pairs.Remove((a, b)); pairs.Remove((b, a)); }
        }

        private static bool Ignored(Collider2D a, Collider2D b) =>
            ignored.Contains((a, b)) || ignoredLayers.Contains((a.gameObject.layer, b.gameObject.layer));

        private static List<Collider2D> Colliders() =>
            Engine.Objects.SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.Live).ToList();

        /// <summary>Separating-axis test: the push that moves a out of b (normal from b to a), or null when apart.</summary>
        internal static Vector2? Penetration(Collider2D a, Collider2D b)
        {
            var axes = new List<Vector2>(a.Axes());
            axes.AddRange(b.Axes());
            if (a is CircleCollider2D && b is CircleCollider2D)
                axes.Add((a.Center - b.Center).magnitude > 1e-6f ? (a.Center - b.Center).normalized : Vector2.up);
            else if (a is CircleCollider2D) axes.Add(ClosestAxis((BoxCollider2D)b, a.Center));
            else if (b is CircleCollider2D) axes.Add(ClosestAxis((BoxCollider2D)a, b.Center));
            float best = float.MaxValue;
            Vector2 push = Vector2.zero;
            foreach (Vector2 axis in axes)
            {
                float ra = a.Project(axis, out float ca), rb = b.Project(axis, out float cb);
                float overlap = ra + rb - Math.Abs(ca - cb);
                if (overlap <= 0f) return null;
                if (overlap < best) { best = overlap; push = axis * (ca >= cb ? overlap : -overlap); }
            }
            return push;
        }

        private static Vector2 ClosestAxis(BoxCollider2D box, Vector2 point)
        {
            Vector2[] axes = box.Axes();
            Vector2 h = box.Half, d = point - box.Center;
            float lx = Mathf.Clamp(Vector2.Dot(d, axes[0]), -h.x, h.x), ly = Mathf.Clamp(Vector2.Dot(d, axes[1]), -h.y, h.y);
            Vector2 n = point - (box.Center + axes[0] * lx + axes[1] * ly);
            return n.magnitude > 1e-6f ? n.normalized : axes[1];
        }

        private static bool Dynamic(Rigidbody2D rb) => rb != null && !rb.isKinematic;

        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody2D rb in Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(r => r != null).ToList())
            {
                if (!rb.isKinematic) rb.velocity += new Vector2(0, Gravity * rb.gravityScale * dt);
                rb.transform.position += (Vector3)(rb.velocity * dt);
            }

            List<Collider2D> all = Colliders();
            Dictionary<Collider2D, Rigidbody2D> body = all.ToDictionary(c => c, c => c.Body);
            var solid = all.Where(c => !c.isTrigger).ToList();
            var touching = new HashSet<(GameObject, GameObject)>();
            for (int iteration = 0; iteration < 4; iteration++)
                foreach (Collider2D a in solid.Where(c => Dynamic(body[c])))
                    foreach (Collider2D b in solid)
                    {
                        Rigidbody2D ra = body[a], rb = body[b];
                        if (ra == rb || Ignored(a, b)) continue;
                        bool bothDynamic = Dynamic(rb);
                        if (bothDynamic && a.GetHashCode() > b.GetHashCode()) continue;
                        Vector2? pen = Penetration(a, b);
                        if (pen == null) continue;
                        touching.Add(Pair(a.gameObject, b.gameObject));
                        // The push is split evenly between two dynamic bodies because Rigidbody2D
                        // has no mass here; Unity weighs the response by each body's mass.
                        Resolve(ra, pen.Value * (bothDynamic ? 0.5f : 1f));
                        if (bothDynamic) Resolve(rb, -pen.Value * 0.5f);
                    }

            var nowTriggers = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (!(a.isTrigger || b.isTrigger) || Ignored(a, b) || body[a] == body[b]) continue;
                    if (Penetration(a, b) != null) nowTriggers.Add(Pair(a, b));
                }

            foreach (var (a, b) in nowTriggers)
            {
                Tell(a, b, triggers.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            }
            foreach (var (a, b) in triggers.Where(p => !nowTriggers.Contains(p)).ToList()) Tell(a, b, "OnTriggerExit2D");
            triggers = nowTriggers;

            // Only enter and exit are sent; unlike Unity, no OnCollisionStay2D message is sent
            // while contact lasts.
            foreach (var pair in touching.Where(p => !contacts.Contains(p)).ToList()) Collide(pair, "OnCollisionEnter2D");
            foreach (var pair in contacts.Where(p => !touching.Contains(p)).ToList()) Collide(pair, "OnCollisionExit2D");
            contacts = touching;
        }

        /// <summary>One order for a pair, so this step's pairs match the last step's.</summary>
        private static (T, T) Pair<T>(T a, T b) => a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);

        /// <summary>Pushes the body out and stops its velocity into the surface; friction holds it on a floor.</summary>
        private static void Resolve(Rigidbody2D rb, Vector2 push)
        {
            Vector2 n = push.normalized;
            // Friction only acts on floor-like normals (n.y above 0.5) and removes that fraction
            // of horizontal speed each resolve, e.g. friction 0.4 turns x velocity 5 into 3; Unity
            // applies Coulomb friction combined from both colliders' materials.
            bool floor = n.y > 0.5f && rb.sharedMaterial != null && rb.sharedMaterial.friction > 0f;
            rb.transform.position += floor ? new Vector3(0, push.magnitude / n.y, 0) : (Vector3)push;
            float into = Vector2.Dot(rb.velocity, n);
            if (into < 0f) rb.velocity -= n * into;
            if (floor) rb.velocity = new Vector2(rb.velocity.x * (1f - Math.Min(1f, rb.sharedMaterial.friction)), Math.Max(0f, rb.velocity.y));
        }

        private static void Tell(Collider2D a, Collider2D b, string message)
        {
            if (!a.gameObject.destroyed) Engine.SendToObject(a.gameObject, message, b);
            if (!b.gameObject.destroyed) Engine.SendToObject(b.gameObject, message, a);
        }

        private static void Collide((GameObject, GameObject) pair, string message)
        {
            var (a, b) = pair;
            if (!a.destroyed) Engine.SendToObject(a, message, new Collision2D { gameObject = b });
            if (!b.destroyed) Engine.SendToObject(b, message, new Collision2D { gameObject = a });
        }

        private static bool InMask(Collider2D c, int layerMask) => (layerMask & (1 << c.gameObject.layer)) != 0;

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 dir = direction.normalized;
            RaycastHit2D best = default;
            float bestDistance = float.MaxValue;
            foreach (Collider2D c in Colliders().Where(c => InMask(c, layerMask)))
            {
                if (!Ray(c, origin, dir, out float t, out Vector2 normal) || t > distance || t >= bestDistance) continue;
                bestDistance = t;
                best = new RaycastHit2D { collider = c, normal = normal };
            }
            return best;
        }

        /// <summary>Ray against one shape in the shape's own frame; a ray starting inside hits at distance 0.</summary>
        private static bool Ray(Collider2D c, Vector2 origin, Vector2 dir, out float t, out Vector2 normal)
        {
            t = 0f;
            normal = -dir;
            if (c is CircleCollider2D circle)
            {
                Vector2 m = origin - circle.Center;
                float r = circle.WorldRadius, b = Vector2.Dot(m, dir), cc = Vector2.Dot(m, m) - r * r;
                if (cc <= 0f) return true;
                float disc = b * b - cc;
                if (b > 0f || disc < 0f) return false;
                t = -b - (float)Math.Sqrt(disc);
                normal = (origin + dir * t - circle.Center).normalized;
                return true;
            }
            var box = (BoxCollider2D)c;
            Vector2[] axes = box.Axes();
            Vector2 h = box.Half, d = origin - box.Center;
            float[] o = { Vector2.Dot(d, axes[0]), Vector2.Dot(d, axes[1]) }, v = { Vector2.Dot(dir, axes[0]), Vector2.Dot(dir, axes[1]) }, half = { h.x, h.y };
            float tMin = float.MinValue, tMax = float.MaxValue;
            int hitAxis = -1;
            float sign = 0f;
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(v[i]) < 1e-8f)
                {
                    if (Math.Abs(o[i]) > half[i]) return false;
                    continue;
                }
                float t1 = (-half[i] - o[i]) / v[i], t2 = (half[i] - o[i]) / v[i];
                float near = Math.Min(t1, t2), far = Math.Max(t1, t2);
                if (near > tMin) { tMin = near; hitAxis = i; sign = v[i] > 0 ? -1f : 1f; }
                tMax = Math.Min(tMax, far);
            }
            if (tMin > tMax || tMax < 0f) return false;
            if (tMin <= 0f) return true;
            t = tMin;
            normal = axes[hitAxis] * sign;
            return true;
        }

        /// <summary>Sweeps the box in ten steps; the first overlap is the hit, its normal the push out.</summary>
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            var probe = new GameObject("BoxCast", false, true);
            probe.transform.position = origin;
            probe.transform.localAngle = angle;
            var box = new BoxCollider2D { gameObject = probe, size = size };
            List<Collider2D> candidates = Colliders().Where(c => InMask(c, layerMask)).ToList();
            Vector2 dir = direction.normalized;
            const int steps = 10;
            // The box is tested at eleven points only (0, 0.1, ... 1.0 of distance), so a collider
            // lying wholly between two samples is missed, unlike Unity's continuous sweep.
            for (int i = 0; i <= steps; i++)
            {
                float t = distance * i / steps;
                probe.transform.position = origin + dir * t;
                foreach (Collider2D c in candidates)
                {
                    Vector2? pen = Penetration(box, c);
                    if (pen != null) return new RaycastHit2D { collider = c, normal = pen.Value.normalized };
                }
            }
            return default;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            var probe = new GameObject("OverlapCircle", false, true);
            probe.transform.position = point;
            var circle = new CircleCollider2D { gameObject = probe, radius = radius };
            return Colliders().Where(c => InMask(c, layerMask)).FirstOrDefault(c => Penetration(circle, c) != null);
        }
    }
}
