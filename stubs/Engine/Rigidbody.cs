// Stand-in for UnityEngine.Rigidbody and Collision: a point mass (mass 1) under gravity that lands on the ground plane (y = 0).
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        Vector3 velocity, force;
        bool onGround;

        public Rigidbody() { Physics.Start(); }

        public bool isKinematic { get; set; }

        /// <summary>A force (mass 1), applied over the next physics step; a kinematic body ignores it.</summary>
        public void AddForce(Vector3 force) { if (!isKinematic) this.force += force; }

        // One physics step: gravity and the forces added since the last step move the body; meeting the ground plane
        // stops its fall and, as the contact begins, sends OnCollisionEnter (the ground is no object: collider null).
        internal void Step(float dt)
        {
            if (isKinematic) { velocity = force = Vector3.zero; onGround = false; return; }
            velocity += (force + Physics.gravity) * dt;
            force = Vector3.zero;
            Transform t = transform;
            t.position += velocity * dt;
            Collider[] own = GetComponentsInChildren<Collider>().Where(c => c.enabled && c.attachedRigidbody == this).ToArray();
            float bottom = own.Length > 0 ? own.Min(c => c.bounds.min.y) : t.position.y;
            if (bottom < 0f)
            {
                t.position += new Vector3(0f, -bottom, 0f);
                if (velocity.y < 0f) velocity.y = 0f;
            }
            bool landed = bottom <= 1e-4f;
            if (landed && !onGround) SendMessage("OnCollisionEnter", new Collision(null), SendMessageOptions.DontRequireReceiver);
            onGround = landed;
        }
    }

    public class Collision
    {
        readonly Collider other;

        internal Collision(Collider other) { this.other = other; }

        /// <summary>The object of the collider met (null for the ground plane).</summary>
        public GameObject gameObject { get { return other != null ? other.gameObject : null; } }
    }
}
