// Stand-in for Unity's physics: bodies move by their forces over their mass, slowed by their drag,
// with no gravity; box colliders (rotation ignored) send trigger and collision messages as they
// start and stop overlapping, and a body that comes down onto a solid box rests on its top.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only Force exists in this stub and AddForce and AddRelativeForce ignore the mode, whereas
    /// Unity's ForceMode also has Acceleration, Impulse and VelocityChange.
    /// </summary>
    public enum ForceMode { Force }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public float drag;
        public Vector3 velocity;
        public bool isKinematic;
        internal Vector3 force;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force) { force += f; }
        public void AddRelativeForce(Vector3 f, ForceMode mode = ForceMode.Force) { force += rotation * f; }
    }

    public class ConstantForce : Behaviour
    {
        public Vector3 force;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 s = transform.lossyScale;
            Vector3 c = transform.position + Vector3.Scale(center, s);
            Vector3 h = Vector3.Scale(size, s) / 2;
            h = new Vector3(System.Math.Abs(h.x), System.Math.Abs(h.y), System.Math.Abs(h.z));
            min = c - h;
            max = c + h;
        }

        internal Rigidbody Body()
        {
            for (Transform t = transform; t is not null; t = t.parentT)
                if (t.GetComponent<Rigidbody>() is Rigidbody rb)
                    return rb;
            return null;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
        public Vector3 relativeVelocity;
    }

    static class Physics
    {
        const float Skin = 1e-3f;
        static HashSet<(BoxCollider, BoxCollider)> pairs = new HashSet<(BoxCollider, BoxCollider)>();

        internal static void Clear() { pairs = new HashSet<(BoxCollider, BoxCollider)>(); }

        internal static void Simulate(float dt)
        {
            GameObject[] live = Host.objects.Where(g => g.activeInHierarchy).ToArray();
            BoxCollider[] boxes = live.SelectMany(g => g.components.OfType<BoxCollider>()).ToArray();
            Dictionary<Rigidbody, float> fromY = new Dictionary<Rigidbody, float>();
            foreach (Rigidbody rb in live.Select(g => g.GetComponent<Rigidbody>()).Where(rb => rb is not null))
            {
                ConstantForce cf = rb.GetComponent<ConstantForce>();
                if (cf && cf.enabled)
                    rb.force += cf.force;
                fromY[rb] = rb.position.y;
                if (rb.isKinematic)
                    rb.velocity = Vector3.zero;
                else
                {
                    rb.velocity = (rb.velocity + rb.force / rb.mass * dt) * Mathf.Clamp(1 - rb.drag * dt, 0, 1);
                    rb.position += rb.velocity * dt;
                }
                rb.force = Vector3.zero;
            }

            Dictionary<BoxCollider, Rigidbody> bodies = boxes.ToDictionary(box => box, box => box.Body());
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            foreach (BoxCollider own in boxes)
            {
                Rigidbody rb = bodies[own];
                if (rb is null)
                    continue;
                foreach (BoxCollider other in boxes)
                {
                    if (bodies[other] == rb || !Overlap(own, other, rb, fromY[rb]))
                        continue;
                    var key = own.id < other.id ? (own, other) : (other, own);
                    if (now.Add(key) && !pairs.Contains(key))
                        Enter(own, other, rb);
                }
            }
            foreach (var (a, b) in pairs.Where(p => !now.Contains(p)).ToArray())
                if ((a.isTrigger || b.isTrigger) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                {
                    a.gameObject.SendMessage("OnTriggerExit", b);
                    b.gameObject.SendMessage("OnTriggerExit", a);
                }
            pairs = now;
        }

        /// <summary>Also sets a body that came down onto a solid box on its top.</summary>
        static bool Overlap(BoxCollider own, BoxCollider other, Rigidbody rb, float fromY)
        {
            own.Bounds(out Vector3 a0, out Vector3 a1);
            other.Bounds(out Vector3 b0, out Vector3 b1);
            if (a0.x > b1.x + Skin || a1.x < b0.x - Skin || a0.y > b1.y + Skin || a1.y < b0.y - Skin || a0.z > b1.z + Skin || a1.z < b0.z - Skin)
                return false;
            float cameFrom = a0.y + fromY - rb.position.y;
            if (!own.isTrigger && !other.isTrigger && !rb.isKinematic && cameFrom >= b1.y - Skin && rb.velocity.y <= 0)
            {
                rb.position += new Vector3(0, b1.y - a0.y, 0);
                rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z);
            }
            return true;
        }

        static void Enter(BoxCollider own, BoxCollider other, Rigidbody rb)
        {
            if (own.isTrigger || other.isTrigger)
            {
                own.gameObject.SendMessage("OnTriggerEnter", other);
                other.gameObject.SendMessage("OnTriggerEnter", own);
                return;
            }
            Rigidbody otherBody = other.Body();
            Vector3 relative = rb.velocity - (otherBody is null ? Vector3.zero : otherBody.velocity);
            // The contact point here is the midpoint of the two transforms and the normal runs
            // between their positions, unlike Unity, which reports points and normals on the
            // touching surfaces.
            Vector3 at = (own.transform.position + other.transform.position) / 2;
            Vector3 normal = (own.transform.position - other.transform.position).normalized;
            own.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = other.gameObject, relativeVelocity = relative, contacts = new[] { new ContactPoint { point = at, normal = normal } } });
            other.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = own.gameObject, relativeVelocity = relative, contacts = new[] { new ContactPoint { point = at, normal = -normal } } });
        }
    }
}
