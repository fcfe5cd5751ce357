// Stand-in for the Unity engine: 2D physics on axis-aligned boxes, and 3D bodies that move without
// colliding.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CollisionDetectionMode2D { None, Continuous }
    public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64
    }

    public class Rigidbody2D : Component
    {
        Vector2 v;
        [NonSerialized] internal Vector2 force;
        [NonSerialized] internal bool sleeping;

        public float mass = 1;
        public float gravityScale = 1;
        public bool isKinematic;
        public bool fixedAngle;
        public CollisionDetectionMode2D collisionDetectionMode;

        public Vector2 velocity
        {
            get { return v; }
            set { v = value; sleeping = false; }
        }

        public void AddForce(Vector2 f)
        {
            force += f;
            sleeping = false;
        }

        public void Sleep() { sleeping = true; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual Bounds box { get { return new Bounds(transform.position, Vector3.zero); } }

        internal Rigidbody2D body { get { return GetComponentInParent<Rigidbody2D>(); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 center;
        public Vector2 size = Vector2.one;

        /// <summary>
        /// The box ignores the transform's rotation and stays axis-aligned, whereas Unity's
        /// BoxCollider2D turns with its transform.
        /// </summary>
        internal override Bounds box
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
            }
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public class Collision2D
    {
        public ContactPoint2D[] contacts;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;

        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class LayerMask
    {
        static readonly List<string> names = new List<string> { "Default" };

        /// <summary>Default is 0; other names get the user layers from 8 on.</summary>
        public static int NameToLayer(string name)
        {
            // A name not yet known is added and given a layer, whereas Unity returns -1 for a
            // layer name that is not defined.
            if (!names.Contains(name))
            {
                names.Add(name);
            }
            int i = names.IndexOf(name);
            return i == 0 ? 0 : i + 7;
        }
    }

    public static class Physics2D
    {
        const float gravity = -9.81f;
        static readonly HashSet<KeyValuePair<Collider2D, Collider2D>> touching = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
        static readonly HashSet<KeyValuePair<int, int>> ignoredLayers = new HashSet<KeyValuePair<int, int>>();

        /// <summary>Kept only: the stand-in's objects have no layers.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            if (ignore)
            {
                ignoredLayers.Add(new KeyValuePair<int, int>(layer1, layer2));
            }
            else
            {
                ignoredLayers.Remove(new KeyValuePair<int, int>(layer1, layer2));
            }
        }

        static Collider2D[] Colliders()
        {
            return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToArray();
        }

        /// <summary>
        /// How far two boxes overlap on each axis; negative where they are apart.
        /// </summary>
        static Vector2 Overlap(Bounds a, Bounds b)
        {
            return new Vector2(a.extents.x + b.extents.x - Math.Abs(a.center.x - b.center.x),
                               a.extents.y + b.extents.y - Math.Abs(a.center.y - b.center.y));
        }

        /// <summary>
        /// Moves the bodies, stops them against solid colliders that have no body, and sends the
        /// collision and trigger messages.
        /// </summary>
        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            // 3D bodies get only gravity and force here. Constraints are not applied and nothing
            // collides, whereas Unity's Rigidbody keeps frozen axes still and collides.
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
            {
                rb.velocity += (Vector3.up * gravity + rb.force / rb.mass) * dt;
                rb.force = Vector3.zero;
                rb.transform.position += rb.velocity * dt;
            }
            Collider2D[] colliders = Colliders();
            Collider2D[] solids = colliders.Where(c => !c.isTrigger && c.body == null).ToArray();
            var now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
            // Here two bodies never collide with each other: a body's solid colliders meet only
            // colliders without a body. Rotation never changes either, so fixedAngle has no
            // effect. Unity resolves body-to-body contacts and turns bodies unless fixedAngle is
            // set.
            foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (!rb.sleeping)
                {
                    if (!rb.isKinematic)
                    {
                        rb.velocity += (Vector2.up * (gravity * rb.gravityScale) + rb.force / rb.mass) * dt;
                    }
                    rb.force = Vector2.zero;
                    rb.transform.position += (Vector3)(rb.velocity * dt);
                }
                if (rb.isKinematic)
                {
                    continue;
                }
                foreach (Collider2D own in rb.GetComponents<Collider2D>().Where(c => c.enabled && !c.isTrigger))
                {
                    foreach (Collider2D solid in solids)
                    {
                        Bounds a = own.box, b = solid.box;
                        Vector2 o = Overlap(a, b);
                        if (o.x < -0.01f || o.y < -0.01f)
                        {
                            continue;
                        }
                        Vector2 normal = Vector2.zero;
                        if (o.x > 0 && o.y > 0)
                        {
                            // Out along the axis of least overlap.
                            Vector3 push = o.x < o.y
                                ? new Vector3(a.center.x < b.center.x ? -o.x : o.x, 0)
                                : new Vector3(0, a.center.y < b.center.y ? -o.y : o.y);
                            rb.transform.position += push;
                            normal = ((Vector2)push) / push.magnitude;
                            Vector2 v = rb.velocity;
                            if (normal.x * v.x < 0) v.x = 0;
                            if (normal.y * v.y < 0) v.y = 0;
                            rb.velocity = v;
                        }
                        var pair = new KeyValuePair<Collider2D, Collider2D>(own, solid);
                        // Only enter messages are sent, here and for triggers below. Unity also
                        // sends the Stay2D and Exit2D collision and trigger messages.
                        if (touching.Contains(pair))
                        {
                            now.Add(pair);
                        }
                        else if (normal != Vector2.zero)
                        {
                            now.Add(pair);
                            Engine.Send(own.gameObject, "OnCollisionEnter2D", Collision(normal));
                            Engine.Send(solid.gameObject, "OnCollisionEnter2D", Collision(-normal));
                        }
                    }
                }
            }
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ra = a.body, rb = b.body;
                    if (!(a.isTrigger || b.isTrigger) || (ra == null && rb == null) || ra == rb)
                    {
                        continue;
                    }
                    Vector2 o = Overlap(a.box, b.box);
                    if (o.x <= 0 || o.y <= 0)
                    {
                        continue;
                    }
                    var pair = new KeyValuePair<Collider2D, Collider2D>(a, b);
                    now.Add(pair);
                    if (!touching.Contains(pair))
                    {
                        Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                        Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
                    }
                }
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static Collision2D Collision(Vector2 normal)
        {
            return new Collision2D { contacts = new[] { new ContactPoint2D { normal = normal } } };
        }

        /// <summary>
        /// Where a ray from origin meets the box grown by half of size, as a distance along it;
        /// 0 when it starts inside, -1 when it misses.
        /// </summary>
        static float Enter(Bounds box, Vector2 size, Vector2 origin, Vector2 direction)
        {
            float near = 0, far = float.PositiveInfinity;
            for (int axis = 0; axis < 2; axis++)
            {
                float o = axis == 0 ? origin.x : origin.y, d = axis == 0 ? direction.x : direction.y;
                float min = (axis == 0 ? box.min.x : box.min.y) - (axis == 0 ? size.x : size.y) / 2;
                float max = (axis == 0 ? box.max.x : box.max.y) + (axis == 0 ? size.x : size.y) / 2;
                if (Math.Abs(d) < 1e-6f)
                {
                    if (o < min || o > max) return -1;
                    continue;
                }
                float t1 = (min - o) / d, t2 = (max - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : -1;
        }

        /// <summary>
        /// The nearest collider that the ray enters; one that it starts in is passed over.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            Vector3 dir = ((Vector3)direction).normalized;
            RaycastHit2D best = new RaycastHit2D();
            foreach (Collider2D c in Colliders())
            {
                // Unity by default does report a collider that the ray starts inside, at distance
                // 0.
                float t = Enter(c.box, Vector2.zero, origin, dir);
                if (t > 0 && (best.collider == null || t < best.distance))
                {
                    best = new RaycastHit2D { collider = c, distance = t, point = origin + (Vector2)(dir * t) };
                }
            }
            return best;
        }

        /// <summary>
        /// Every collider that the box meets on its way, nearest first.
        /// </summary>
        public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance)
        {
            Vector3 dir = ((Vector3)direction).normalized;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Colliders())
            {
                // The angle is ignored and the box is swept unrotated, whereas Unity turns the box
                // by that angle.
                float t = Enter(c.box, size, origin, dir);
                if (t >= 0 && t <= distance)
                {
                    hits.Add(new RaycastHit2D { collider = c, distance = t, point = origin + (Vector2)(dir * t) });
                }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }

    public class Rigidbody : Component
    {
        [NonSerialized] internal Vector3 force;

        public Vector3 velocity;
        public float mass = 1;
        public RigidbodyConstraints constraints;
        public CollisionDetectionMode collisionDetectionMode;

        /// <summary>
        /// The position is ignored, so no torque arises, whereas Unity also turns the body when the
        /// force is off its centre.
        /// </summary>
        public void AddForceAtPosition(Vector3 f, Vector3 position) { force += f; }
    }

    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }
}
