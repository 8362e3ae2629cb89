using System;

namespace Obsalin
{
    public class RandomGenerator
    {
        private static readonly Random Random = new Random();

        /// <summary>A whole number from min to max, both ends included.</summary>
        public int RandomNumber(int min, int max)
        {
            lock (Random) return Random.Next(min, max + 1);
        }
    }
}
