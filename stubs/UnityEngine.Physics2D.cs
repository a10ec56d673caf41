// Stand-in for the Unity engine's 2D physics (UnityEngine): circle colliders only. A dynamic body
// moves with its velocity, gravity and drag; overlaps that start or stop send the trigger and
// collision messages to both sides; a dynamic body that meets a solid collider with no dynamic
// body stops on it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        public float mass = 1f;
        public bool isKinematic;

        /// <summary>The force acts for one physics step.</summary>
        public void AddForce(Vector2 force) => velocity = velocity + force * (Physics2D.step / mass);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Transform transform;

        public static implicit operator bool(RaycastHit2D hit) => hit.transform;
    }

    public static class Physics2D
    {
        internal const float step = 0.02f;
        private const float gravity = -9.81f;
        internal static readonly HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();

        /// <summary>Only zero-length rays are cast here: the hit is the collider under the point,
        /// the one whose centre is nearest first.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            CircleCollider2D hit = Colliders().Where(c => Vector2.Distance(c.transform.position, origin) < Radius(c))
                .OrderBy(c => Vector2.Distance(c.transform.position, origin)).FirstOrDefault();
            return new RaycastHit2D { transform = hit?.transform };
        }

        private static List<CircleCollider2D> Colliders() => Engine.objects.Select(o => o.GetComponent<CircleCollider2D>()).Where(c => c != null).ToList();

        private static float Radius(CircleCollider2D c) => c.radius * System.Math.Abs(c.transform.localScale.x);

        private static bool Dynamic(Rigidbody2D body) => body != null && !body.isKinematic;

        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in Engine.objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(Dynamic))
            {
                body.velocity.y += gravity * dt;
                body.velocity = body.velocity * (1f / (1f + body.drag * dt));
                body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
            }
            List<CircleCollider2D> all = Colliders();
            HashSet<(CircleCollider2D, CircleCollider2D)> now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    CircleCollider2D a = all[i], b = all[j];
                    Rigidbody2D ra = a.GetComponent<Rigidbody2D>(), rb = b.GetComponent<Rigidbody2D>();
                    float depth = Radius(a) + Radius(b) - Vector2.Distance(a.transform.position, b.transform.position);
                    if ((ra == null && rb == null) || depth <= 0f)
                        continue;
                    now.Add((a, b));
                    bool entered = !touching.Contains((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (entered)
                            Tell(a, b, "OnTriggerEnter2D", a, b);
                        continue;
                    }
                    if (Dynamic(ra) && !Dynamic(rb))
                        StopOn(ra, b, depth);
                    else if (Dynamic(rb) && !Dynamic(ra))
                        StopOn(rb, a, depth);
                    string message = entered ? "OnCollisionEnter2D" : "OnCollisionStay2D";
                    Tell(a, b, message, new Collision2D { gameObject = a.gameObject }, new Collision2D { gameObject = b.gameObject });
                }
            foreach ((CircleCollider2D a, CircleCollider2D b) in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2).ToList())
                if (a.isTrigger || b.isTrigger)
                    Tell(a, b, "OnTriggerExit2D", a, b);
            touching.Clear();
            touching.UnionWith(now);
        }

        /// <summary>Each side hears of the other: a gets aboutB, b gets aboutA.</summary>
        private static void Tell(Component a, Component b, string message, object aboutA, object aboutB)
        {
            Engine.Send(a.gameObject, message, aboutB);
            Engine.Send(b.gameObject, message, aboutA);
        }

        /// <summary>Pushes the body back to the surface, just touching, and stops it.</summary>
        private static void StopOn(Rigidbody2D body, CircleCollider2D solid, float depth)
        {
            Vector3 away = (body.transform.position - solid.transform.position).normalized;
            body.transform.position = body.transform.position + away * (depth - 0.001f);
            body.velocity = Vector2.zero;
        }
    }
}
