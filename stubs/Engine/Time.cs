// Stand-in for UnityEngine.Time: a simulated clock of fixed frames (1/30 s).
namespace UnityEngine
{
    public static class Time
    {
        public const float FrameLength = 1f / 30f;
        static float scale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get { return FrameLength * scale; } }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0 ? 0 : value; }
        }

        internal static void Advance()
        {
            frameCount++;
            time += deltaTime;
            // Steps one frame length per call, ignoring timeScale; Unity's realtimeSinceStartup
            // reads the wall clock.
            realtimeSinceStartup += FrameLength;
        }
    }
}
