// Stand-in for UnityEngine.Animation, AnimationState, AnimationClip, AnimationEvent and WrapMode (the legacy animation
// system): named clips whose states play over simulated time and call their events, a method name at a time, on the
// scripts of the animated object as the played time passes them. Clips are blank (no curves): there is no pose to apply.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        Queue<string> queued = new Queue<string>();
        AnimationClip defaultClip;

        static Animation() { EngineHost.AfterFrame += StepAll; }

        /// <summary>The default clip, which Play() plays (set by the host when it builds an object).</summary>
        public AnimationClip clip
        {
            get { return defaultClip; }
            set
            {
                defaultClip = value;
                if (value != null && !states.Values.Any(s => s.clip == value)) AddClip(value, value.name);
            }
        }

        /// <summary>The state of the clip of this name, or null if the object holds no such clip.</summary>
        public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : null; } }

        public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState(clip); }

        public AnimationClip GetClip(string name) { return this[name]?.clip; }

        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.playing; }

        public bool Play()
        {
            string name = states.FirstOrDefault(p => defaultClip != null && p.Value.clip == defaultClip).Key;
            return name != null && Play(name);
        }

        /// <summary>Stops the other clips and plays this one, from where its time stands.</summary>
        public bool Play(string animation)
        {
            AnimationState s = Found(animation, "played");
            if (s == null) return false;
            queued.Clear();
            foreach (AnimationState other in states.Values)
                if (other != s && other.playing) { other.playing = false; other.time = 0f; }
            s.playing = true;
            return true;
        }

        // Blends are not modelled: the new clip takes over at once.
        public void CrossFade(string animation) { Play(animation); }

        /// <summary>Plays the clip from its start once every other clip has stopped.</summary>
        public AnimationState PlayQueued(string animation)
        {
            AnimationState s = Found(animation, "queued");
            if (s == null) return null;
            queued.Enqueue(animation);
            StartQueued();
            return s;
        }

        public AnimationState CrossFadeQueued(string animation) { return PlayQueued(animation); }

        /// <summary>Stops every clip and rewinds it.</summary>
        public void Stop()
        {
            queued.Clear();
            foreach (AnimationState s in states.Values)
                if (s.playing) { s.playing = false; s.time = 0f; }
        }

        // Applies the pose at the current times: blank clips have none.
        public void Sample() { }

        AnimationState Found(string name, string verb)
        {
            AnimationState s = this[name];
            if (s == null)
                Debug.LogWarning("The animation state " + name + " could not be " + verb + " because it couldn't be found!\n" +
                    "Please attach an animation clip with the name '" + name + "' or call this function only for existing animations.");
            return s;
        }

        void StartQueued()
        {
            if (queued.Count == 0 || states.Values.Any(s => s.playing)) return;
            AnimationState next = states[queued.Dequeue()];
            next.time = 0f;
            next.playing = true;
        }

        void Step(float deltaTime)
        {
            foreach (AnimationState s in states.Values.Where(s => s.playing).ToArray())
            {
                float from = s.time;
                s.time += deltaTime * s.speed;
                Fire(s, from);
                bool once = s.wrapMode == WrapMode.Default || s.wrapMode == WrapMode.Once;
                if (once && (s.speed >= 0f ? s.time >= s.length : s.time <= 0f)) { s.playing = false; s.time = 0f; }
            }
            StartQueued();
        }

        /// <summary>Calls, as SendMessage does and in the order passed, the events that the state's time passed since from:
        /// a looping clip passes each event once a round, a ping-ponging one on its way out and on its way back.</summary>
        void Fire(AnimationState s, float from)
        {
            if (s.clip.events.Count == 0) return;
            float to = s.time, round = s.wrapMode == WrapMode.PingPong ? 2 * s.length : s.length;
            bool repeats = (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong) && round > 0f;
            float first = repeats ? Mathf.Floor(Mathf.Min(from, to) / round) * round : 0f, last = repeats ? Mathf.Max(from, to) : 0f;
            var passed = new List<(float at, string function)>();
            for (float start = first; start <= last; start += round)
                foreach (AnimationEvent e in s.clip.events)
                    foreach (float at in new[] { start + e.time, s.wrapMode == WrapMode.PingPong ? start + round - e.time : start + e.time })
                        if (to > from ? at > from && at <= to : at < from && at >= to) passed.Add((at, e.functionName));
            foreach ((float at, string function) in passed.Distinct().OrderBy(p => to > from ? p.at : -p.at))
                if (s.playing && !destroyed) gameObject.SendMessage(function);
        }

        static void StepAll()
        {
            foreach (GameObject g in EngineHost.SceneObjects().Where(g => g.activeInHierarchy))
                foreach (Animation a in g.components.OfType<Animation>())
                    if (a.enabled && !a.destroyed) a.Step(Time.deltaTime);
        }

        internal override Component CloneFor(GameObject owner)
        {
            var copy = (Animation)base.CloneFor(owner);
            copy.states = states.ToDictionary(p => p.Key, p => p.Value.Copy());
            copy.queued = new Queue<string>(queued);
            return copy;
        }
    }

    public sealed class AnimationState
    {
        internal readonly AnimationClip clip;
        internal bool playing;

        internal AnimationState(AnimationClip clip) { this.clip = clip; }

        /// <summary>Seconds into the clip; a looping clip's time goes on growing past its length, as in Unity.</summary>
        public float time;
        public float speed = 1f;
        public WrapMode wrapMode;
        public float length { get { return clip.length; } }

        internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
    }

    public sealed class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

        /// <summary>For the host: a blank clip (no curves) that lasts this many seconds.</summary>
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }

        public float length { get; }

        public void AddEvent(AnimationEvent evt) { events.Add(evt); }
    }

    /// <summary>A method that a clip calls, by name, on the scripts of the animated object when its time passes.</summary>
    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
}
