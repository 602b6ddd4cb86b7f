// Stand-in for UnityEngine.Physics and RaycastHit: each frame's overlap checks of collider bounds, and rays against them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);
        static HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();

        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        static Physics() { EngineHost.BeforeUpdate += Step; }

        /// <summary>Makes sure the physics step runs every frame (the static constructor subscribes it once).</summary>
        internal static void Start() { }

        /// <summary>The enabled colliders of active scene objects.</summary>
        internal static Collider[] Live()
        {
            return EngineHost.SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
        {
            return Raycast(new Ray(origin, direction), out RaycastHit _, distance, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask);
        }

        /// <summary>The nearest collider on the layers of the mask that the ray enters within distance; a collider
        /// around the origin is not hit, as in Unity.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            bool found = false;
            foreach (Collider c in Live())
            {
                if ((layerMask & 1 << c.gameObject.layer) == 0 || !c.bounds.IntersectRay(ray, out float d) || d < 0f || d > distance) continue;
                distance = d;
                hitInfo = new RaycastHit(c, ray.GetPoint(d), d);
                found = true;
            }
            return found;
        }

        // The frame's physics step: rigid bodies move, then pairs that begin to overlap get their messages. As in
        // Unity, a pair counts only if one side is a CharacterController or has a Rigidbody; a trigger on either side
        // sends OnTriggerEnter to both, two solid colliders with a non-kinematic Rigidbody send OnCollisionEnter.
        static void Step()
        {
            float dt = Time.deltaTime;
            if (dt <= 0f) return;
            foreach (Rigidbody r in EngineHost.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToArray())
                if (!r.destroyed) r.Step(dt);

            Collider[] live = Live();
            Bounds[] box = live.Select(c => c.bounds).ToArray();
            Rigidbody[] body = live.Select(c => c.attachedRigidbody).ToArray();
            bool[] moving = live.Select((c, i) => c is CharacterController || body[i] != null).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            var begun = new List<(Collider, Collider)>();
            for (int i = 0; i < live.Length; i++)
            {
                if (!moving[i]) continue;
                for (int j = 0; j < live.Length; j++)
                {
                    if (j == i || moving[j] && j < i || live[i].gameObject == live[j].gameObject || body[i] != null && body[i] == body[j]) continue;
                    bool trigger = live[i].isTrigger || live[j].isTrigger;
                    bool collision = body[i] != null && !body[i].isKinematic || body[j] != null && !body[j].isKinematic;
                    if (!trigger && !collision || !box[i].Intersects(box[j])) continue;
                    var pair = (live[i], live[j]);
                    now.Add(pair);
                    if (!overlapping.Contains(pair)) begun.Add(pair);
                }
            }
            overlapping = now;
            foreach (var (a, b) in begun)
            {
                if (!Alive(a) || !Alive(b)) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                    b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    a.gameObject.SendMessage("OnCollisionEnter", new Collision(b), SendMessageOptions.DontRequireReceiver);
                    b.gameObject.SendMessage("OnCollisionEnter", new Collision(a), SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        static bool Alive(Collider c) { return c != null && c.enabled && c.gameObject.activeInHierarchy; }
    }

    public struct RaycastHit
    {
        readonly Collider hit;

        internal RaycastHit(Collider hit, Vector3 point, float distance) { this.hit = hit; this.point = point; this.distance = distance; }

        public Vector3 point { get; }
        public float distance { get; }

        /// <summary>The transform of the Rigidbody of the collider hit, else of the collider.</summary>
        public Transform transform
        {
            get
            {
                if (hit == null) return null;
                Rigidbody body = hit.attachedRigidbody;
                return body != null ? body.transform : hit.transform;
            }
        }
    }
}
