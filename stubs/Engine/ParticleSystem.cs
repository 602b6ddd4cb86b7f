// Stand-in for UnityEngine.ParticleSystem (Shuriken): play state over game time; no particle is drawn.
// A system emits from Play for its duration (for ever when it loops) or until Stop, and its last particles live
// startLifetime longer. One that plays on awake starts in the first frame that finds its object active.
using System.Linq;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        // Inspector values, set by the host when it builds an effect; Unity's defaults.
        public float duration = 5f;
        public bool loop = true;
        public float startLifetime = 5f;
        public bool playOnAwake = true;

        public bool enableEmission = true;

        bool started, wasActive;
        float emitEnd;

        static ParticleSystem() { EngineHost.BeforeUpdate += WakeAll; }

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem p in Systems(withChildren))
            {
                if (p.started && Time.time < p.emitEnd) continue;
                p.started = true;
                p.emitEnd = p.loop ? float.PositiveInfinity : Time.time + p.duration;
            }
        }

        /// <summary>Stops emitting; the particles out already live on.</summary>
        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem p in Systems(withChildren))
                if (p.started && Time.time < p.emitEnd) p.emitEnd = Time.time;
        }

        /// <summary>Whether the system (or a child's) still emits or has particles alive.</summary>
        public bool IsAlive(bool withChildren = true)
        {
            return Systems(withChildren).Any(p => p.started && Time.time < p.emitEnd + p.startLifetime);
        }

        ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? gameObject.GetComponentsInChildren<ParticleSystem>() : new[] { this };
        }

        static void WakeAll()
        {
            foreach (GameObject g in EngineHost.SceneObjects())
                foreach (ParticleSystem p in g.components.OfType<ParticleSystem>())
                {
                    bool active = g.activeInHierarchy && !p.destroyed;
                    if (active && !p.wasActive && p.playOnAwake) p.Play(false);
                    p.wasActive = active;
                }
        }

        // A copy is a new system: it has not played yet.
        internal override Component CloneFor(GameObject owner)
        {
            var copy = (ParticleSystem)base.CloneFor(owner);
            copy.started = copy.wasActive = false;
            return copy;
        }
    }
}
