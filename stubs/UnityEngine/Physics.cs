// Stand-in for the Unity engine, not Unity's code: 2D physics for boxes, as plain as the game's
// scripts allow. No rotation, friction, bounce or body-to-body push.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>Centred on its transform's position, size times |localScale|.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal Vector2 Half => new Vector2(size.x * Math.Abs(transform.localScale.x) / 2, size.y * Math.Abs(transform.localScale.y) / 2);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f, mass = 1f;
        internal Vector2 force;

        public void AddForce(Vector2 force)
        {
            this.force.x += force.x;
            this.force.y += force.y;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        /// <summary>The nearest box met within distance; boxes that hold the origin are skipped.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var hit = new RaycastHit2D();
            foreach (var box in Boxes().Where(b => b.Live))
            {
                Vector2 c = box.transform.position, h = box.Half;
                float near = 0f, far = distance;
                bool holdsOrigin = Math.Abs(origin.x - c.x) <= h.x && Math.Abs(origin.y - c.y) <= h.y;
                if (!holdsOrigin && Slab(origin.x, direction.x, c.x, h.x, ref near, ref far) && Slab(origin.y, direction.y, c.y, h.y, ref near, ref far)
                    && (hit.collider == null || near < hit.distance))
                    hit = new RaycastHit2D { collider = box, distance = near };
            }
            return hit;
        }

        static bool Slab(float origin, float direction, float centre, float half, ref float near, ref float far)
        {
            if (direction == 0f) return Math.Abs(origin - centre) <= half;
            float a = (centre - half - origin) / direction, b = (centre + half - origin) / direction;
            near = Math.Max(near, Math.Min(a, b));
            far = Math.Min(far, Math.Max(a, b));
            return near <= far;
        }

        static List<BoxCollider2D> Boxes() => Engine.objects.SelectMany(o => o.components).OfType<BoxCollider2D>().ToList();

        /// <summary>How deep two boxes overlap on each axis; 0 is touching, below 0 apart.</summary>
        static Vector2 Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector2 pa = a.transform.position, pb = b.transform.position, ha = a.Half, hb = b.Half;
            return new Vector2(ha.x + hb.x - Math.Abs(pa.x - pb.x), ha.y + hb.y - Math.Abs(pa.y - pb.y));
        }

        /// <summary>Host side: one fixed step, run by the engine after FixedUpdate.</summary>
        internal static void Step(float dt)
        {
            var boxes = Boxes();
            foreach (var body in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
            {
                body.velocity.x += body.force.x / body.mass * dt;
                // Gravity is a fixed 9.81 downward, times gravityScale; Unity takes it from the
                // settable Physics2D.gravity instead.
                body.velocity.y += (body.force.y / body.mass - 9.81f * body.gravityScale) * dt;
                body.force = new Vector2();
                var t = body.transform;
                t.position += (Vector3)body.velocity * dt;
                var own = body.GetComponent<BoxCollider2D>();
                if (own == null || !own.Live || own.isTrigger) continue;
                foreach (var solid in boxes.Where(b => b.Live && !b.isTrigger && b.GetComponent<Rigidbody2D>() == null))
                {
                    var depth = Overlap(own, solid);
                    if (depth.x <= 0f || depth.y <= 0f) continue;
                    Vector3 p = t.position, s = solid.transform.position;
                    if (depth.x < depth.y)
                    {
                        p.x += p.x < s.x ? -depth.x : depth.x;
                        body.velocity.x = 0f;
                    }
                    else
                    {
                        p.y += p.y < s.y ? -depth.y : depth.y;
                        body.velocity.y = 0f;
                    }
                    t.position = p;
                }
            }
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var (a, b) = (boxes[i], boxes[j]);
                    if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    var depth = Overlap(a, b);
                    if (!a.Live || !b.Live || depth.x < -1e-4f || depth.y < -1e-4f) touching.Remove((a, b));
                    else if (touching.Add((a, b)))
                    {
                        Enter(a, b);
                        Enter(b, a);
                    }
                }
        }

        /// <summary>
        /// Only Enter messages exist here; Unity also sends Stay and Exit messages for collisions
        /// and triggers.
        /// </summary>
        static void Enter(BoxCollider2D self, BoxCollider2D other)
        {
            if (self.isTrigger || other.isTrigger) Engine.Send(self.gameObject, "OnTriggerEnter2D", other);
            else Engine.Send(self.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
        }
    }
}
