// Stand-in for UnityEngine.AudioClip and AudioSource: play state over real (unscaled) time; no sound is made.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal readonly float length;

        /// <summary>For the host: a blank clip (no samples) that plays for this many seconds.</summary>
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;

        bool playing, paused;
        float position, startedAt, oneShotsEnd;

        static float Now { get { return Time.realtimeSinceStartup; } }

        float Played { get { return position + (Now - startedAt) * System.Math.Abs(pitch); } }

        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Played < clip.length) || Now < oneShotsEnd; }
        }

        /// <summary>Plays the clip from its start, or from where Pause left it.</summary>
        public void Play()
        {
            if (!paused) position = 0f;
            paused = false;
            playing = true;
            startedAt = Now;
        }

        public void Pause()
        {
            if (!playing) return;
            position = Played;
            playing = false;
            paused = true;
        }

        public void Stop()
        {
            playing = paused = false;
            position = 0f;
            oneShotsEnd = 0f;
        }

        /// <summary>Plays a clip once over whatever else plays; it counts in isPlaying until it ends.</summary>
        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) return;
            oneShotsEnd = System.Math.Max(oneShotsEnd, Now + clip.length / System.Math.Abs(pitch));
        }
    }
}
