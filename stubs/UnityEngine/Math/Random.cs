// Part of the Unity engine stand-in: UnityEngine.Random, the engine's random numbers.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Random = new System.Random();

        /// <summary>
        /// Seeded sequences differ from Unity's own generator.
        /// </summary>
        public static void InitState(int seed) { s_Random = new System.Random(seed); }

        // Integer range: max is exclusive (min when max <= min).
        public static int Range(int min, int max)
        {
            if (max > min) return s_Random.Next(min, max);
            if (max == min) return min;
            return s_Random.Next(max + 1, min + 1);
        }

        // Float range: both ends inclusive.
        public static float Range(float min, float max) => min + Unit() * (max - min);

        private static float Unit() => (float)(s_Random.Next(0, 16777217) / 16777216.0);
    }
}
