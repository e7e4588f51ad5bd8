using System;

namespace Solnetro
{
    public static class Randomizer
    {
        /// <summary>
        /// A random number in [0, 1).
        /// </summary>
        public static double NextDouble() => Random.Shared.NextDouble();
    }
}
