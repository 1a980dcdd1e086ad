// Stand-in for the Unity engine (UnityEngine): Random, the engine's shared random number source.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng = new System.Random();
        private static int currentSeed = Environment.TickCount;

        public static void InitState(int seed)
        {
            currentSeed = seed;
            // The same seed gives a different sequence here than in Unity, because this stub draws
            // its numbers from System.Random rather than from Unity's own generator.
            rng = new System.Random(seed);
        }

        public static int seed
        {
            get { return currentSeed; }
            set { InitState(value); }
        }

        // 0..1, both ends included.
        public static float value
        {
            get { return (float)(rng.Next() / (double)(int.MaxValue - 1)); }
        }

        // Both ends included.
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        // Upper end excluded; equal ends give that value.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive) return minInclusive;
            if (minInclusive < maxExclusive) return rng.Next(minInclusive, maxExclusive);
            return rng.Next(maxExclusive + 1, minInclusive + 1);
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f) return p;
                }
            }
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    float sqr = p.sqrMagnitude;
                    if (sqr <= 1f && sqr > 1E-6f) return p / (float)Math.Sqrt(sqr);
                }
            }
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                while (true)
                {
                    Vector2 p = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f) return p;
                }
            }
        }

        // A uniformly distributed rotation.
        public static Quaternion rotation
        {
            get
            {
                double u1 = rng.NextDouble();
                double u2 = rng.NextDouble() * Math.PI * 2.0;
                double u3 = rng.NextDouble() * Math.PI * 2.0;
                double a = Math.Sqrt(1.0 - u1);
                double b = Math.Sqrt(u1);
                return new Quaternion((float)(a * Math.Sin(u2)), (float)(a * Math.Cos(u2)), (float)(b * Math.Sin(u3)), (float)(b * Math.Cos(u3)));
            }
        }
    }
}
