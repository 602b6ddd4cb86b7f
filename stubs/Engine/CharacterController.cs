// Stand-in for UnityEngine.CharacterController, CollisionFlags and ControllerColliderHit: Move on a ground plane at y = 0.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class CharacterController : Collider
    {
        HashSet<Collider> touching = new HashSet<Collider>();

        public float height { get; set; } = 2f;
        public float radius { get; set; } = 0.5f;
        public Vector3 center { get; set; }
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }

        // An upright capsule: radius scaled by the larger of x and z, height by y; it does not turn with the transform.
        internal override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Abs(s.z));
                float h = System.Math.Max(height * System.Math.Abs(s.y) * 0.5f, r);
                return new Bounds(transform.TransformPoint(center), new Vector3(r, h, r) * 2f);
            }
        }

        /// <summary>Moves by motion, stopped by the ground plane (y = 0); a solid collider met on the way (not one of
        /// this object's own) gets OnControllerColliderHit sent to this object when the contact begins.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            Transform t = transform;
            Vector3 start = t.position;
            t.position = start + motion;
            float bottom = bounds.min.y;
            if (bottom < 0f) t.position += new Vector3(0f, System.Math.Min(-bottom, System.Math.Max(0f, -motion.y)), 0f);
            Bounds b = bounds;
            isGrounded = b.min.y <= 1e-4f;
            velocity = Time.deltaTime > 0f ? (t.position - start) / Time.deltaTime : Vector3.zero;

            Collider[] met = Physics.Live().Where(c => c != this && !c.isTrigger && !IsOwn(c) && c.bounds.Intersects(b)).ToArray();
            HashSet<Collider> before = touching;
            touching = new HashSet<Collider>(met);
            foreach (Collider c in met)
                if (!before.Contains(c) && !destroyed)
                    gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit(c), SendMessageOptions.DontRequireReceiver);
            return (isGrounded ? CollisionFlags.CollidedBelow : CollisionFlags.None) | (met.Length > 0 ? CollisionFlags.CollidedSides : CollisionFlags.None);
        }

        bool IsOwn(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
                if (t == transform) return true;
            return false;
        }

        internal override Component CloneFor(GameObject owner)
        {
            var copy = (CharacterController)base.CloneFor(owner);
            copy.touching = new HashSet<Collider>();
            return copy;
        }
    }

    [System.Flags]
    public enum CollisionFlags { None = 0, CollidedSides = 1, CollidedBelow = 4 }

    public class ControllerColliderHit
    {
        internal ControllerColliderHit(Collider collider) { this.collider = collider; }

        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }
}
