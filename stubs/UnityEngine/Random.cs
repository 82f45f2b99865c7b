// Stand-in for UnityEngine.Random: seedable; Range's int form excludes max, float form includes it.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();
        static int seedValue;

        public static int seed { get => seedValue; set { seedValue = value; rng = new System.Random(value); } }
        public static void InitState(int s) { seed = s; }
        /// <summary>
        /// This value never reaches 1; Unity's can be 1.
        /// </summary>
        public static float value => (float)rng.NextDouble();
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static Vector2 insideUnitCircle
        {
            get { float a = Range(0f, Mathf.PI * 2f), r = Mathf.Sqrt(value); return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r); }
        }
    }
}
