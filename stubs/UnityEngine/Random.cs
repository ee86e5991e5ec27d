// Stand-in for the Unity engine: random numbers; Range of ints leaves out the maximum, of floats includes it.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random Generator = new System.Random();

        public static void InitState(int seed)
        {
            Generator = new System.Random(seed);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : Generator.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)Generator.NextDouble() * (maxInclusive - minInclusive);
        }
    }
}
