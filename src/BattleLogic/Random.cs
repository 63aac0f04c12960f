namespace BattleLogic
{
    /// <summary>
    /// The battle's own pseudo-random generator, so that a seed replays the same battle everywhere:
    /// a 32-bit linear congruential generator.
    /// </summary>
    public class Random
    {
        private uint state;

        public Random(int seed)
        {
            state = (uint)seed;
        }

        /// <summary>
        /// A number from min to max, both included: Next(1, 100) <= p is a p% chance.
        /// </summary>
        public int Next(int min, int max)
        {
            state = state * 1103515245u + 12345u;
            return min + (int)((state >> 16) % (uint)(max - min + 1));
        }
    }
}
