/*
 * Shares one Random across all callers; SlideRange returns a Range value that is negated half the
 * time.
 */
using System;

namespace FTD.Utility
{
    public sealed class Rand
    {
        public static Random rndGen = new Random();

        public static float SlideRange(float min, float max)
        {
            if (rndGen.NextDouble() < 0.5) return -Range(min, max);
            else return Range(min, max);
        }

        public static float Range(float min, float max)
        {
            return (float)rndGen.NextDouble() * (max - min) + min;
        }

        public static int Range(int min, int max)
        {
            // The max is exclusive, so Range(0, 4) gives 0 to 3.
            return (rndGen.Next(min, max));
        }
    }
}
