// Stand-in for the 3D physics the game relies on: a Rigidbody moves by its velocity each frame,
// and where its box collider starts to overlap another box (one of them a trigger), both objects
// get OnTriggerEnter(other), as the engine sends it. No forces, gravity or collision response.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] bool m_IsTrigger;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }
        /// <summary>
        /// attachedRigidbody looks only on this collider's own GameObject, whereas Unity also
        /// returns a Rigidbody on a parent that the collider moves with.
        /// </summary>
        public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
    }

    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Size = Vector3.one;
        [SerializeField] Vector3 m_Center;
        public Vector3 size { get => m_Size; set => m_Size = value; }
        public Vector3 center { get => m_Center; set => m_Center = value; }

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 a = transform.position + center, b = other.transform.position + other.center;
            Vector3 ha = Vector3.Scale(size, transform.lossyScale) / 2f, hb = Vector3.Scale(other.size, other.transform.lossyScale) / 2f;
            // The test treats both boxes as aligned to the world axes and ignores rotation,
            // whereas Unity tests them as oriented boxes.
            return Mathf.Abs(a.x - b.x) <= Mathf.Abs(ha.x) + Mathf.Abs(hb.x)
                && Mathf.Abs(a.y - b.y) <= Mathf.Abs(ha.y) + Mathf.Abs(hb.y)
                && Mathf.Abs(a.z - b.z) <= Mathf.Abs(ha.z) + Mathf.Abs(hb.z);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
    }

    internal static class PhysicsStep
    {
        static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        internal static void Run()
        {
            var bodies = new List<Rigidbody>();
            var boxes = new List<BoxCollider>();
            foreach (GameObject go in SceneRegistry.AllSceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is Rigidbody rb) bodies.Add(rb);
                    else if (c is BoxCollider box && box.enabled) boxes.Add(box);
                }
            }
            if (bodies.Count == 0) { touching.Clear(); return; }
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            foreach (Rigidbody rb in bodies)
            {
                // Every body moves by its velocity once per rendered frame, kinematic or not,
                // whereas Unity steps physics on the fixed timestep and does not move a kinematic
                // body by its velocity.
                rb.transform.position += rb.velocity * Time.deltaTime;
                BoxCollider own = rb.GetComponent<BoxCollider>();
                if (own == null || !own.enabled) continue;
                foreach (BoxCollider other in boxes)
                {
                    if (other.gameObject == rb.gameObject || !(own.isTrigger || other.isTrigger) || !own.Overlaps(other)) continue;
                    now.Add((own, other));
                    // Only entering is reported; this stub never sends OnTriggerStay or
                    // OnTriggerExit, which Unity sends.
                    if (touching.Contains((own, other))) continue;
                    Send(own.gameObject, other);
                    Send(other.gameObject, own);
                }
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Send(GameObject target, Collider other)
        {
            if (target == null || !target.activeInHierarchy) return;
            foreach (Component c in target.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Scheduler.CallByName(mb, "OnTriggerEnter", other);
        }
    }
}
