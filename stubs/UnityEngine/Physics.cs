// Stand-in for Unity's 2D physics (bodies, box and circle colliders, contacts, triggers, rays,
// circle overlaps, ignored layer pairs) and for the 3D ray against box colliders. No gravity,
// no rotation; a body is kept out of static solid colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool fixedAngle;

        // A mass of 1.
        public void AddForce(Vector2 force) => velocity += force * Time.fixedDeltaTime;
    }

    // In world space: a box of half extents, rounded by a radius (a circle is a rounded point).
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal Vector2 Center => transform.position;
        internal abstract Vector2 HalfSize { get; }
        internal virtual float Radius => 0;
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 HalfSize => new Vector2(Math.Abs(size.x * transform.lossyScale.x) / 2, Math.Abs(size.y * transform.lossyScale.y) / 2);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 HalfSize => Vector2.zero;
        internal override float Radius => radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));
    }

    public class Collision2D
    {
        public Collider2D collider;

        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;

        public Transform transform => collider?.transform;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        static HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            (int, int) pair = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore)
                ignoredLayers.Add(pair);
            else
                ignoredLayers.Remove(pair);
        }

        static bool InMask(Collider2D c, int layerMask) => (layerMask & (1 << c.gameObject.layer)) != 0;

        static bool Overlap(Vector2 centerA, Vector2 halfA, float radiusA, Vector2 centerB, Vector2 halfB, float radiusB)
        {
            float dx = Math.Abs(centerA.x - centerB.x) - halfA.x - halfB.x, dy = Math.Abs(centerA.y - centerB.y) - halfA.y - halfB.y;
            float r = radiusA + radiusB, ex = Math.Max(dx, 0), ey = Math.Max(dy, 0);
            return r == 0 ? dx < 0 && dy < 0 : ex * ex + ey * ey < r * r;
        }

        static bool Overlap(Collider2D a, Collider2D b) => Overlap(a.Center, a.HalfSize, a.Radius, b.Center, b.HalfSize, b.Radius);

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Engine.Live<Collider2D>().Where(c => InMask(c, layerMask) && Overlap(point, Vector2.zero, radius, c.Center, c.HalfSize, c.Radius)).ToArray();

        // The nearest collider within distance; a ray that starts inside a collider hits it at 0.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            direction.Normalize();
            RaycastHit2D nearest = new RaycastHit2D { distance = float.MaxValue };
            foreach (Collider2D c in Engine.Live<Collider2D>())
            {
                if (!InMask(c, layerMask))
                    continue;
                float t = c.Radius > 0 ? RayCircle(origin, direction, c.Center, c.Radius)
                    : Physics.RayBox(origin, direction, c.Center - c.HalfSize, c.Center + c.HalfSize, distance);
                if (t >= 0 && t <= distance && t < nearest.distance)
                    nearest = new RaycastHit2D { collider = c, distance = t };
            }
            return nearest;
        }

        static float RayCircle(Vector2 origin, Vector2 direction, Vector2 center, float radius)
        {
            Vector2 m = origin - center;
            float b = m.x * direction.x + m.y * direction.y, c = m.sqrMagnitude - radius * radius;
            if (c <= 0)
                return 0;
            float discriminant = b * b - c;
            return b > 0 || discriminant < 0 ? -1 : -b - (float)Math.Sqrt(discriminant);
        }

        // Moves the bodies, sends the contacts that begin, then keeps bodies out of static solids.
        internal static void Step()
        {
            foreach (Rigidbody2D body in Engine.Live<Rigidbody2D>())
                body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
            Collider2D[] colliders = Engine.Live<Collider2D>().ToArray();
            HashSet<(Collider2D, Collider2D)> overlapping = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> begun = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    int la = a.gameObject.layer, lb = b.gameObject.layer;
                    if (a.gameObject == b.gameObject || !(a.rigidbody2D || b.rigidbody2D)
                        || ignoredLayers.Contains((Math.Min(la, lb), Math.Max(la, lb))) || !Overlap(a, b))
                        continue;
                    overlapping.Add((a, b));
                    if (!touching.Contains((a, b)))
                        begun.Add((a, b));
                }
            touching = overlapping;
            // Only the Enter messages are sent in this stub. Unity also sends OnCollisionStay2D
            // and OnTriggerStay2D while a contact lasts, and OnCollisionExit2D and OnTriggerExit2D
            // when it ends.
            foreach ((Collider2D a, Collider2D b) in begun)
            {
                if (!a.Live || !b.Live)
                    continue;
                bool trigger = a.isTrigger || b.isTrigger;
                Engine.SendToObject(a.gameObject, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? b : new Collision2D { collider = b });
                Engine.SendToObject(b.gameObject, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? a : new Collision2D { collider = a });
            }
            foreach ((Collider2D a, Collider2D b) in overlapping)
            {
                // Only a body overlapping a solid collider with no Rigidbody2D is pushed out,
                // along the axis with the smaller overlap, and its velocity is left unchanged.
                // Unity also separates two overlapping bodies and changes their velocities.
                Collider2D body = a.rigidbody2D ? a : b, wall = body == a ? b : a;
                if (wall.rigidbody2D || wall.isTrigger || body.isTrigger || !a.Live || !b.Live || !Overlap(a, b))
                    continue;
                float dx = body.Center.x - wall.Center.x, dy = body.Center.y - wall.Center.y;
                float px = body.HalfSize.x + wall.HalfSize.x + body.Radius + wall.Radius - Math.Abs(dx);
                float py = body.HalfSize.y + wall.HalfSize.y + body.Radius + wall.Radius - Math.Abs(dy);
                body.transform.position += px < py ? new Vector3(dx < 0 ? -px : px, 0, 0) : new Vector3(0, dy < 0 ? -py : py, 0);
            }
        }
    }

    public class BoxCollider : Component
    {
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit
    {
        public Transform transform;
        public float distance;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (BoxCollider box in Engine.Live<BoxCollider>())
            {
                Vector3 center = box.transform.position, half = Vector3.Scale(box.size, box.transform.lossyScale) * 0.5f;
                // Here a ray that starts inside a box hits it at distance 0, whereas Unity's 3D
                // raycast does not detect a collider that contains its origin. The direction is
                // also not normalized, so the distance is in multiples of the direction's length
                // rather than in world units as in Unity.
                float t = RayBox(ray.origin, ray.direction, center - half, center + half, float.MaxValue);
                if (t >= 0 && t < hitInfo.distance)
                    hitInfo = new RaycastHit { transform = box.transform, distance = t };
            }
            return hitInfo.transform != null;
        }

        // Slab test against an axis-aligned box: the entry distance, 0 from inside, -1 for a miss.
        internal static float RayBox(Vector3 origin, Vector3 direction, Vector3 min, Vector3 max, float distance)
        {
            float near = 0, far = distance;
            for (int i = 0; i < 3; i++)
            {
                if (direction[i] == 0)
                {
                    if (origin[i] < min[i] || origin[i] > max[i])
                        return -1;
                    continue;
                }
                float t1 = (min[i] - origin[i]) / direction[i], t2 = (max[i] - origin[i]) / direction[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : -1;
        }
    }
}
