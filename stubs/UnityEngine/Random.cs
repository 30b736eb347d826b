// Stand-in for the Unity engine's Random: a seeded generator (seed 0 after Engine.Reset).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random generator = new System.Random(0);

        public static void InitState(int seed) { generator = new System.Random(seed); }

        // Max exclusive, as the engine's int overload.
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }

        // Both ends inclusive, as the engine's float overload.
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }

        public static float value { get { return (float)generator.NextDouble(); } }
    }
}
