// Stand-in for Unity's physics: boxes that a ray can find, and bodies that fall under gravity,
// take forces and stop on a solid box. Axis-aligned boxes only; scale and rotation are ignored.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force, Impulse
    }

    public enum ForceMode2D
    {
        Force, Impulse
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual Vector2 HalfSize => new Vector2(0, 0);

        internal Vector2 Center => transform.position;

        internal bool Overlaps(Collider2D other)
        {
            Vector2 d = Center - other.Center;
            return Math.Abs(d.x) < HalfSize.x + other.HalfSize.x && Math.Abs(d.y) < HalfSize.y + other.HalfSize.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 HalfSize => size * 0.5f;
    }

    public class Collision2D
    {
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        internal bool resting;

        /// <summary>
        /// Both modes here ignore mass, as if it were 1; Unity divides the change by the body's
        /// mass.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity = velocity + force * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime);
            resting = false;
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            angularVelocity += torque * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity = true;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity = velocity + force * (mode == ForceMode.Impulse ? 1 : Time.fixedDeltaTime);

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => angularVelocity = angularVelocity + torque * (mode == ForceMode.Impulse ? 1 : Time.fixedDeltaTime);
    }

    public static class Physics2D
    {
        const float gravity = -9.81f;

        static IEnumerable<Collider2D> Colliders => Engine.Running<Collider2D>();

        /// <summary>
        /// The nearest box on the ray; a box that holds the origin comes first.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // With no hit this stub returns a null collider with distance float.MaxValue, unlike
            // Unity, whose empty hit has distance 0.
            var best = new RaycastHit2D { distance = float.MaxValue };
            Vector2 dir = direction * (1 / direction.magnitude);
            foreach (Collider2D c in Colliders)
            {
                Vector2 min = c.Center - c.HalfSize, max = c.Center + c.HalfSize;
                float near = 0, far = float.MaxValue;
                if (Slab(origin.x, dir.x, min.x, max.x, ref near, ref far) && Slab(origin.y, dir.y, min.y, max.y, ref near, ref far) && near < best.distance)
                {
                    best = new RaycastHit2D { collider = c, distance = near };
                }
            }
            return best;
        }

        static bool Slab(float origin, float dir, float min, float max, ref float near, ref float far)
        {
            if (dir == 0)
            {
                return origin >= min && origin <= max;
            }
            float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        /// <summary>
        /// One fixed step for every body: gravity, velocity, spin; a 2D body whose box meets a
        /// solid box stops there, and both objects' scripts get OnCollisionEnter2D.
        /// </summary>
        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (Rigidbody rb in Engine.Running<Rigidbody>())
            {
                if (rb.useGravity)
                {
                    rb.velocity = rb.velocity + new Vector3(0, gravity * dt, 0);
                }
                rb.transform.position = rb.transform.position + rb.velocity * dt;
                rb.transform.Rotate(rb.angularVelocity * (dt * 57.3f));
            }
            foreach (Rigidbody2D rb in Engine.Running<Rigidbody2D>())
            {
                if (rb.resting)
                {
                    continue;
                }
                rb.velocity = rb.velocity + new Vector2(0, gravity * dt);
                Vector3 before = rb.transform.position;
                rb.transform.position = before + (Vector3)(rb.velocity * dt);
                rb.transform.Rotate(new Vector3(0, 0, rb.angularVelocity * dt * 57.3f));
                Collider2D own = rb.GetComponent<Collider2D>();
                if (own == null || !own.Runs || own.isTrigger)
                {
                    continue;
                }
                foreach (Collider2D other in Colliders)
                {
                    if (other.gameObject != rb.gameObject && !other.isTrigger && own.Overlaps(other))
                    {
                        // On touching a solid box the body is put back, stopped and marked
                        // resting, so later steps skip it until AddForce clears the mark; Unity
                        // goes on simulating the contact, which can bounce or slide.
                        rb.transform.position = before;
                        rb.velocity = new Vector2(0, 0);
                        rb.angularVelocity = 0;
                        rb.resting = true;
                        rb.gameObject.components.ForEach(c => Collide(c));
                        other.gameObject.components.ForEach(c => Collide(c));
                        break;
                    }
                }
            }
        }

        static void Collide(Component c)
        {
            System.Reflection.MethodInfo m = c is MonoBehaviour ? MonoBehaviour.Method(c.GetType(), "OnCollisionEnter2D") : null;
            m?.Invoke(c, new object[] { new Collision2D() });
        }
    }
}
