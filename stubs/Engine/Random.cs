// Stand-in for UnityEngine.Random (plain .NET, no engine).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        // Reset the generator so a run can be repeated.
        public static void InitState(int seed) { rng = new System.Random(seed); }

        // 0..1 inclusive (the float cast rounds the top of [0,1) up to 1).
        public static float value { get { return (float)rng.NextDouble(); } }

        // min inclusive, max exclusive; min when equal; (max, min] when reversed.
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            return min < max ? min + rng.Next(max - min) : min - rng.Next(min - max);
        }

        // min and max inclusive.
        public static float Range(float min, float max) { return min + (max - min) * value; }
    }
}
