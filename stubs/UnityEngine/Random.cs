// Stand-in for Unity's Random, written for this project from the calls in src.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        // Upper bound exclusive, as Unity; returns min when max <= min.
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);

        // Both bounds inclusive, as Unity.
        public static float Range(float min, float max) =>
            min + (float)(rng.Next(0, 16777217) / 16777216.0) * (max - min);
    }
}
