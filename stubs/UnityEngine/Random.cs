// Stands in for UnityEngine.Random: one shared generator (a System.Random), seedable by InitState.
namespace UnityEngine
{
    public static class Random
    {
        // The same seed at each start, so that runs repeat, as the host's clock does.
        static System.Random _rng = new System.Random(1);

        public static void InitState(int seed)
        {
            _rng = new System.Random(seed);
        }

        // A float in [0, 1], both ends included.
        public static float value
        {
            get { return _rng.Next(0, (1 << 24) + 1) / (float)(1 << 24); }
        }

        // A float in [min, max], both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // An int in [min, max): max is excluded; min when they are equal.
        public static int Range(int min, int max)
        {
            if (min == max)
            {
                return min;
            }
            if (min > max)
            {
                // Reversed bounds: an int in (max, min].
                return _rng.Next(max + 1, min + 1);
            }
            return _rng.Next(min, max);
        }
    }
}
