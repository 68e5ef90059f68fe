// Stand-in for the Unity engine (UnityEngine.Random): seeded, so runs repeat; Range(int) excludes max, Range(float) includes it.
namespace UnityEngine
{
    public partial class Random
    {
        static System.Random s_Rng = new System.Random(0);

        public static float Range(float min, float max) => min + (float)s_Rng.NextDouble() * (max - min);
        public static int Range(int min, int max) => max > min ? s_Rng.Next(min, max) : min;
        public static float RandomRange(float min, float max) => Range(min, max);
    }
}
