// A stand-in for the Unity engine, not Unity's code: a plain 2D physics of axis-aligned boxes, enough
// for the game's scripts (gravity, forces, stopping on contact, triggers, overlap and ray queries).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f, gravityScale = 1f;
        internal Vector2 force;

        public void AddForce(Vector2 force) => this.force += force;
    }

    public class Collider2D : Component
    {
        public Vector2 offset;
        public bool isTrigger;

        internal virtual Vector2 Size => new Vector2();

        internal Vector2 Min => (Vector2)transform.position + offset - Size / 2f;

        internal Vector2 Max => (Vector2)transform.position + offset + Size / 2f;

        /// <summary> The nearest Rigidbody2D on this object or above it. </summary>
        internal Rigidbody2D Body
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody2D>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        /// <summary> Shares area with the box (touching edges do not). </summary>
        internal bool Overlaps(Vector2 min, Vector2 max) => Shares(min, max, 0) && Shares(min, max, 1);

        internal bool Shares(Vector2 min, Vector2 max, int axis) => Min[axis] < max[axis] - Physics2D.Epsilon && min[axis] < Max[axis] - Physics2D.Epsilon;

        public int OverlapCollider(ContactFilter2D contactFilter, Collider2D[] results) => Physics2D.Fill(results, Physics2D.All(contactFilter).Where(c => c != this && c.Overlaps(Min, Max)));
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Vector2 Size => size;
    }

    public struct ContactFilter2D
    {
        public bool useTriggers;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;

        public Transform transform => collider.transform;
    }

    public static class Physics2D
    {
        internal const float Epsilon = 1e-4f;
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static List<Collider2D> All(ContactFilter2D filter) => Engine.Components<Collider2D>().Where(c => filter.useTriggers || !c.isTrigger).ToList();

        internal static int Fill<T>(T[] results, IEnumerable<T> found)
        {
            int count = 0;
            foreach (var item in found.Take(results.Length)) results[count++] = item;
            return count;
        }

        /// <summary>
        /// The angle is ignored, so the box here is always axis-aligned, unlike Unity, which
        /// rotates it.
        /// </summary>
        public static int OverlapBox(Vector2 point, Vector2 size, float angle, ContactFilter2D contactFilter, Collider2D[] results) => Fill(results, All(contactFilter).Where(c => c.Overlaps(point - size / 2f, point + size / 2f)));

        public static int Raycast(Vector2 origin, Vector2 direction, ContactFilter2D contactFilter, RaycastHit2D[] results)
        {
            var hits = new List<RaycastHit2D>();
            foreach (var c in All(contactFilter))
            {
                float near = 0f, far = float.MaxValue;
                for (int axis = 0; axis < 2; ++axis)
                {
                    if (direction[axis] == 0f)
                    {
                        if (origin[axis] <= c.Min[axis] || origin[axis] >= c.Max[axis]) far = -1f;
                        continue;
                    }
                    float t1 = (c.Min[axis] - origin[axis]) / direction[axis], t2 = (c.Max[axis] - origin[axis]) / direction[axis];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                // The distance is near, measured in multiples of direction, which is not
                // normalised here; Unity reports distances in world units.
                if (near <= far) hits.Add(new RaycastHit2D { collider = c, distance = near });
            }
            return Fill(results, hits.OrderBy(h => h.distance));
        }

        /// <summary> One step: each body falls and is pushed, up to what it touches; then triggers that begin to overlap are told. </summary>
        internal static void Step()
        {
            var all = All(new ContactFilter2D { useTriggers = true });
            var bodyOf = all.ToDictionary(c => c, c => c.Body);
            var solid = all.Where(c => !c.isTrigger).ToList();
            // Bodies here only slide, along x and then y, and never rotate, whereas Unity's bodies
            // also turn under contact.
            foreach (var body in Engine.Components<Rigidbody2D>())
            {
                body.velocity += (gravity * body.gravityScale + body.force / body.mass) * Time.deltaTime;
                body.force = new Vector2();
                var mine = solid.Where(c => bodyOf[c] == body).ToList();
                for (int axis = 0; axis < 2; ++axis)
                {
                    float move = body.velocity[axis] * Time.deltaTime, sign = Math.Sign(move);
                    if (move == 0f) continue;
                    bool stopped = false;
                    foreach (var m in mine)
                    {
                        foreach (var other in solid)
                        {
                            if (bodyOf[other] == body || !m.Shares(other.Min, other.Max, 1 - axis)) continue;
                            float gap = sign > 0 ? other.Min[axis] - m.Max[axis] : m.Min[axis] - other.Max[axis];
                            if (gap > -Epsilon && gap < Math.Abs(move))
                            {
                                move = sign * Math.Max(gap, 0f);
                                stopped = true;
                            }
                        }
                    }
                    var shift = axis == 0 ? new Vector3(move, 0f) : new Vector3(0f, move);
                    body.transform.position += shift;
                    if (stopped) body.velocity = axis == 0 ? new Vector2(0f, body.velocity.y) : new Vector2(body.velocity.x, 0f);
                }
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var trigger in all.Where(c => c.isTrigger))
            {
                foreach (var other in all)
                {
                    if (other != trigger && bodyOf[other] != bodyOf[trigger] && other.Overlaps(trigger.Min, trigger.Max)) now.Add((trigger, other));
                }
            }
            // Only OnTriggerEnter2D is sent here; Unity also sends OnTriggerStay2D and
            // OnTriggerExit2D, which nothing here raises.
            foreach (var (trigger, other) in now.Except(touching).ToList())
            {
                Tell(trigger, other);
                if (!other.isTrigger) Tell(other, trigger);
            }
            touching = now;
        }

        static void Tell(Collider2D to, Collider2D other)
        {
            foreach (var b in to.gameObject.components.OfType<MonoBehaviour>().ToList()) b.Send("OnTriggerEnter2D", other);
        }
    }
}
