// Stand-in for the game engine's 2D physics (UnityEngine; not a physics engine): axis-aligned box
// colliders, Dynamic bodies that fall, move by their velocity and stop against solid colliders,
// the collision and trigger messages sent to the body's scripts, Raycast and OverlapCircle.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    /// <summary>A box: size and offset from the object's position.</summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        internal Vector2 Min { get { return new Vector2(transform.position.x + offset.x - size.x / 2, transform.position.y + offset.y - size.y / 2); } }
        internal Vector2 Max { get { return new Vector2(transform.position.x + offset.x + size.x / 2, transform.position.y + offset.y + size.y / 2); } }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public RigidbodyType2D bodyType;
        public bool freezeRotation;
        internal readonly HashSet<Collider2D> touching = new HashSet<Collider2D>(), overlapping = new HashSet<Collider2D>();

        /// <summary>A force over one physics step: velocity changes by force / mass x step.</summary>
        public void AddForce(Vector2 force)
        {
            if (bodyType == RigidbodyType2D.Dynamic) velocity += force * (Time.deltaTime / mass);
        }
    }

    public static class Physics2D
    {
        const float Gravity = -9.81f, Skin = 0.01f, Eps = 1e-4f;

        static List<Collider2D> Colliders() { return Engine.Live<Collider2D>().ToList(); }

        static bool Overlap(Collider2D a, Collider2D b, float margin)
        {
            Vector2 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
            return aMin.x < bMax.x + margin && aMax.x > bMin.x - margin && aMin.y < bMax.y + margin && aMax.y > bMin.y - margin;
        }

        internal static void Step(float dt)
        {
            List<Collider2D> all = Colliders();
            foreach (Collider2D own in all.ToArray())
            {
                Rigidbody2D body = own.GetComponent<Rigidbody2D>();
                // Only Dynamic bodies move here; Unity also moves a Kinematic body by its
                // velocity, just without gravity or collisions stopping it.
                if (body == null || body.bodyType != RigidbodyType2D.Dynamic) continue;
                Transform t = body.transform;
                body.velocity.y += Gravity * dt;
                t.position = t.position + new Vector3(body.velocity.x * dt, 0, 0);
                foreach (Collider2D other in all)
                    if (other != own && !other.isTrigger && Overlap(own, other, -Eps))
                    {
                        float x = body.velocity.x > 0 ? other.Min.x - own.size.x / 2 : other.Max.x + own.size.x / 2;
                        t.position = new Vector3(x - own.offset.x, t.position.y, t.position.z);
                        body.velocity.x = 0;
                    }
                t.position = t.position + new Vector3(0, body.velocity.y * dt, 0);
                foreach (Collider2D other in all)
                    if (other != own && !other.isTrigger && Overlap(own, other, -Eps))
                    {
                        float y = body.velocity.y > 0 ? other.Min.y - own.size.y / 2 : other.Max.y + own.size.y / 2;
                        t.position = new Vector3(t.position.x, y - own.offset.y, t.position.z);
                        body.velocity.y = 0;
                    }
                foreach (Collider2D other in all)
                {
                    if (other == own) continue;
                    if (other.isTrigger)
                    {
                        // Leaving a trigger sends no OnTriggerExit2D here, and only the moving
                        // body's scripts get trigger and collision messages, whereas Unity reports
                        // exits and messages both objects.
                        if (!Overlap(own, other, -Eps)) body.overlapping.Remove(other);
                        else if (body.overlapping.Add(other)) Engine.SendAll(own.gameObject, "OnTriggerEnter2D", other);
                    }
                    else if (!Overlap(own, other, Skin))
                    {
                        if (body.touching.Remove(other)) Engine.SendAll(own.gameObject, "OnCollisionExit2D", new Collision2D { collider = other });
                    }
                    else if (body.touching.Add(other)) Engine.SendAll(own.gameObject, "OnCollisionEnter2D", new Collision2D { collider = other });
                }
            }
        }

        /// <summary>The nearest collider along the ray, or an empty hit.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // Every layer is searched, whereas Unity's default mask skips the Ignore Raycast
            // layer.
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (Collider2D c in Colliders())
            {
                float near = 0, far = float.MaxValue;
                if (Slab(origin.x, direction.x, c.Min.x, c.Max.x, ref near, ref far) && Slab(origin.y, direction.y, c.Min.y, c.Max.y, ref near, ref far) && near < nearest)
                {
                    nearest = near;
                    hit = new RaycastHit2D { collider = c, point = origin + direction * near };
                }
            }
            return hit;
        }

        static bool Slab(float from, float along, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(along) < 1e-9f) return from >= min && from <= max;
            float t1 = (min - from) / along, t2 = (max - from) / along;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        /// <summary>A collider on a layer in the mask within the radius, or null.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float dx = point.x - Math.Clamp(point.x, c.Min.x, c.Max.x), dy = point.y - Math.Clamp(point.y, c.Min.y, c.Max.y);
                if (dx * dx + dy * dy <= radius * radius) return c;
            }
            return null;
        }
    }
}
