// Stand-in for UnityEngine.Collider and BoxCollider: world bounds (axis-aligned) that the plain physics checks.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        protected Collider() { Physics.Start(); }

        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        /// <summary>The Rigidbody on this object or the nearest parent, as in Unity.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody body) return body;
                return null;
            }
        }

        /// <summary>The axis-aligned box around the collider in world space.</summary>
        internal abstract Bounds bounds { get; }

        // The axis-aligned box around a box of these half sizes, centred at a local point, turned and scaled with the transform.
        internal Bounds WorldBox(Vector3 localCenter, Vector3 half)
        {
            Transform t = transform;
            Quaternion r = t.rotation;
            Vector3 e = Vector3.Scale(half, t.lossyScale);
            Vector3 size = Abs(r * new Vector3(e.x, 0f, 0f)) + Abs(r * new Vector3(0f, e.y, 0f)) + Abs(r * new Vector3(0f, 0f, e.z));
            return new Bounds(t.TransformPoint(localCenter), size * 2f);
        }

        static Vector3 Abs(Vector3 v) { return new Vector3(System.Math.Abs(v.x), System.Math.Abs(v.y), System.Math.Abs(v.z)); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override Bounds bounds { get { return WorldBox(center, size * 0.5f); } }
    }
}
