// Stand-in for the Unity engine's physics, 3D and 2D (Collider, BoxCollider, SphereCollider, Rigidbody, RaycastHit,
// Physics, Collider2D, BoxCollider2D, Rigidbody2D, Collision2D): colliders are axis-aligned boxes, bodies fall and
// move until they meet a solid collider, sweeps report what lies ahead, and contacts send their messages. It has
// no solver: nothing is pushed apart.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public float distance;
        public Collider collider;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;

        /// <summary>
        /// Sweeps this body's collider; colliders under the body's own root are not met.
        /// </summary>
        public bool SweepTest(Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            var hit = Physics.Nearest(this, GetComponent<Collider>(), direction, maxDistance);
            hitInfo = new RaycastHit { collider = hit.shape as Collider, distance = hit.distance };
            return hit.shape != null;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float angularVelocity;

        public void AddForce(Vector2 force) { velocity += force * (Time.fixedDeltaTime / mass); }
        public void AddTorque(float torque) { angularVelocity += torque * Time.fixedDeltaTime / mass; }
    }

    public static class Physics
    {
        const float Contact = 1e-4f;
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static HashSet<(Component, Component)> touching = new HashSet<(Component, Component)>();

        /// <summary>
        /// What the sphere meets along direction, without limit; colliders it overlaps at its start are not met.
        /// </summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction)
        {
            // As in the engine, a sphere of negative radius is no shape and meets nothing.
            if (radius < 0)
                return new RaycastHit[0];
            return Hits(new Bounds(origin, Vector3.one * (2 * radius)), direction, float.PositiveInfinity, Shapes(false).Where(c => !Trigger(c)))
                .Select(h => new RaycastHit { collider = (Collider)h.shape, distance = h.distance }).ToArray();
        }

        internal static void Step()
        {
            foreach (Rigidbody body in Engine.Live<Rigidbody>().Where(b => !b.isKinematic).ToList())
                body.velocity = Move(body, body.GetComponent<Collider>(), body.velocity + gravity * Time.fixedDeltaTime);
            foreach (Rigidbody2D body in Engine.Live<Rigidbody2D>().ToList())
            {
                body.velocity = Move(body, body.GetComponent<Collider2D>(), (Vector3)body.velocity + gravity * Time.fixedDeltaTime);
                body.transform.Rotate(Vector3.forward, body.angularVelocity * Time.fixedDeltaTime);
            }

            // 3D colliders meet only where a trigger overlaps; 2D ones touch, or overlap a trigger.
            HashSet<(Component, Component)> now = new HashSet<(Component, Component)>();
            foreach (bool flat in new[] { false, true })
            {
                var shapes = Shapes(flat).Select(s => (shape: s, box: Box(s))).ToList();
                for (int i = 0; i < shapes.Count; i++)
                    for (int j = i + 1; j < shapes.Count; j++)
                    {
                        Component a = shapes[i].shape, b = shapes[j].shape;
                        bool trigger = Trigger(a) || Trigger(b);
                        if (a.transform.root != b.transform.root && (flat || trigger) && shapes[i].box.Overlaps(shapes[j].box, flat && !trigger ? Contact : -Contact))
                            now.Add((a, b));
                    }
            }
            foreach (var (a, b) in now.Except(touching).ToList())
                Meet(a, b, "Enter");
            foreach (var (a, b) in touching.Except(now).ToList())
                Meet(a, b, "Exit");
            touching = now;
        }

        static void Meet(Component a, Component b, string stage)
        {
            string message = a is Collider ? "OnTrigger" + stage : Trigger(a) || Trigger(b) ? "OnTrigger" + stage + "2D" : "OnCollision" + stage + "2D";
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                foreach (MonoBehaviour script in self.gameObject.GetComponents<MonoBehaviour>())
                    Engine.Send(script, message, message.StartsWith("OnCollision") ? new Collision2D { gameObject = other.gameObject } : other);
        }

        /// <summary>
        /// Moves the body by its velocity, one axis at a time; against a solid collider it stops at the contact and
        /// that part of its velocity is lost.
        /// </summary>
        static Vector3 Move(Component body, Component shape, Vector3 velocity)
        {
            for (int i = 0; i < 3; i++)
            {
                float travel = Math.Abs(velocity[i]) * Time.fixedDeltaTime;
                if (travel == 0)
                    continue;
                Vector3 direction = Vector3.zero;
                direction[i] = Math.Sign(velocity[i]);
                var hit = Nearest(body, shape, direction, travel);
                if (hit.shape != null)
                {
                    travel = hit.distance;
                    velocity[i] = 0;
                }
                body.transform.position += direction * travel;
            }
            return velocity;
        }

        internal static (Component shape, float distance) Nearest(Component body, Component shape, Vector3 direction, float maxDistance)
        {
            if (shape == null)
                return (null, 0);
            IEnumerable<Component> others = Shapes(!(shape is Collider)).Where(c => !Trigger(c) && c.transform.root != body.transform.root);
            return Hits(Box(shape), direction, maxDistance, others).OrderBy(h => h.distance).FirstOrDefault();
        }

        /// <summary>
        /// Where the box, moving along direction, first meets each target within maxDistance. A target it already
        /// overlaps is not met, nor one that it only slides along.
        /// </summary>
        static IEnumerable<(Component shape, float distance)> Hits(Bounds box, Vector3 direction, float maxDistance, IEnumerable<Component> targets)
        {
            foreach (Component target in targets)
            {
                Bounds other = Box(target);
                Vector3 low = other.min - box.extents, high = other.max + box.extents;
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    if (direction[i] == 0)
                    {
                        if (box.center[i] <= low[i] + Contact || box.center[i] >= high[i] - Contact)
                            exit = float.NegativeInfinity;
                        continue;
                    }
                    float near = (low[i] - box.center[i]) / direction[i], far = (high[i] - box.center[i]) / direction[i];
                    enter = Math.Max(enter, Math.Min(near, far));
                    exit = Math.Min(exit, Math.Max(near, far));
                }
                if (enter >= -Contact && enter < exit && enter <= maxDistance)
                    yield return (target, Math.Max(enter, 0));
            }
        }

        static IEnumerable<Component> Shapes(bool flat)
        {
            return flat ? Engine.Live<Collider2D>() : Engine.Live<Collider>().Where(c => c.enabled);
        }

        static bool Trigger(Component shape) { return shape is Collider c ? c.isTrigger : ((Collider2D)shape).isTrigger; }

        /// <summary>
        /// The collider's box in the world: its size scaled by the object's lossy scale, at the object's position.
        /// A 2D box is one unit deep.
        /// </summary>
        static Bounds Box(Component shape)
        {
            Vector3 size = shape is BoxCollider box ? box.size
                : shape is SphereCollider sphere ? Vector3.one * (2 * sphere.radius)
                : (Vector3)((BoxCollider2D)shape).size + Vector3.forward;
            return shape.transform.Box(size);
        }
    }
}
