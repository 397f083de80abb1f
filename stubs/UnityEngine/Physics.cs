// Stand-in for the Unity engine's physics (Rigidbody, BoxCollider, Collision, Physics.Raycast),
// written from what src/ calls: plain, with no solver. Each fixed step a body moves by its
// velocity, then forces and gravity (where used) change it, so a body whose velocity a collision
// message zeroes stays put; boxes are axis-aligned and never push each other apart; overlapping boxes, one of them on a body, send OnCollisionEnter and then
// OnCollisionStay to both sides. It leaves out friction, drag, joints, layers and triggers'
// own messages.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// FreezeRotation here is 1 and the only freeze option, whereas Unity's enum has per-axis flags
    /// and sets FreezeRotation to their sum.
    /// </summary>
    public enum RigidbodyConstraints { None, FreezeRotation }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1f;
        /// <summary>
        /// Starts false here, unlike Unity, where a new Rigidbody uses gravity.
        /// </summary>
        public bool useGravity;
        public RigidbodyConstraints constraints;
        Vector3 force, torque;
        Vector3? moveTo;

        public void AddForce(Vector3 f) => force += f;
        public void AddTorque(Vector3 t) => torque += t;

        /// <summary>Moves the body there on the next fixed step.</summary>
        public void MovePosition(Vector3 position) => moveTo = position;

        internal void Step(float dt)
        {
            if (moveTo is Vector3 target)
            {
                transform.position = target;
                moveTo = null;
            }
            transform.position += velocity * dt;
            if (constraints == RigidbodyConstraints.None && angularVelocity.magnitude > 0)
            {
                transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
            }
            velocity += (force * (1f / mass) + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
            // Torque is divided by mass alone here, not by an inertia tensor as in Unity.
            angularVelocity += torque * (dt / mass);
            force = torque = Vector3.zero;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 Min => transform.position + center - size * 0.5f;
        internal Vector3 Max => transform.position + center + size * 0.5f;
    }

    public class Collision
    {
        public Collider collider;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();

        static List<BoxCollider> Boxes()
        {
            var boxes = new List<BoxCollider>();
            foreach (GameObject g in Host.scene)
            {
                foreach (Component c in g.components)
                {
                    if (c is BoxCollider box && box.enabled)
                    {
                        boxes.Add(box);
                    }
                }
            }
            return boxes;
        }

        internal static void Step(float dt)
        {
            foreach (GameObject g in Host.scene.ToArray())
            {
                g.GetComponent<Rigidbody>()?.Step(dt);
            }
            List<BoxCollider> boxes = Boxes().FindAll(b => !b.isTrigger);
            var touching = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    if (a.gameObject == b.gameObject || a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null || !Overlap(a, b))
                    {
                        continue;
                    }
                    string message = contacts.Contains((a, b)) ? "OnCollisionStay" : "OnCollisionEnter";
                    touching.Add((a, b));
                    Host.Message(a.gameObject, message, new Collision { collider = b });
                    Host.Message(b.gameObject, message, new Collision { collider = a });
                }
            }
            // Pairs that stop touching are simply dropped, with no OnCollisionExit, unlike Unity,
            // which sends it.
            contacts = touching;
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            for (int axis = 0; axis < 3; axis++)
            {
                if (a.Max[axis] <= b.Min[axis] || b.Max[axis] <= a.Min[axis])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>The nearest enabled box on the ray within the distance, leaving out any box that holds the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            foreach (BoxCollider box in Boxes())
            {
                Vector3 min = box.Min, max = box.Max;
                float near = 0, far = maxDistance;
                bool inside = true;
                for (int axis = 0; axis < 3 && near <= far; axis++)
                {
                    inside &= origin[axis] >= min[axis] && origin[axis] <= max[axis];
                    if (d[axis] == 0)
                    {
                        far = origin[axis] < min[axis] || origin[axis] > max[axis] ? -1 : far;
                        continue;
                    }
                    float t1 = (min[axis] - origin[axis]) / d[axis], t2 = (max[axis] - origin[axis]) / d[axis];
                    near = System.Math.Max(near, System.Math.Min(t1, t2));
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                }
                if (!inside && near <= far)
                {
                    maxDistance = near;
                    hitInfo = new RaycastHit { point = origin + d * near, collider = box };
                }
            }
            return hitInfo.collider != null;
        }
    }
}
