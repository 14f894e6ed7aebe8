// Stand-in for the Unity engine: random numbers (compute for real).
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        // In [0, 1], both ends included.
        public static float value => rng.Next(0x1000001) / (float)0x1000000;

        // max excluded; min when they are equal; in (max, min] when min > max (as Unity does).
        public static int Range(int min, int max) =>
            max > min ? rng.Next(min, max) : max < min ? rng.Next(max + 1, min + 1) : min;

        // Both ends included.
        public static float Range(float min, float max) => min + (max - min) * value;
    }
}
