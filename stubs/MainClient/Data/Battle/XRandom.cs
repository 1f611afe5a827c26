// Stand-in for the main client's seeded random generator shared by the battle client and server:
// a 48-bit linear congruential sequence, so one seed always yields the same draws.
namespace Hot_Project
{
    public class XRandom
    {
        private const long Multiplier = 0x5DEECE66DL;
        private const long Mask = (1L << 48) - 1;
        private long seed;

        public XRandom(long seed)
        {
            this.seed = (seed ^ Multiplier) & Mask;
        }

        private int next(int bits)
        {
            seed = (seed * Multiplier + 0xBL) & Mask;
            return (int)((ulong)seed >> (48 - bits));
        }

        public int nextInt()
        {
            return next(32);
        }

        /// <summary>A draw in [0, bound); bound must be positive.</summary>
        public int nextInt(int bound)
        {
            if (bound <= 0)
                throw new System.ArgumentException("bound must be positive");
            if ((bound & -bound) == bound)
                return (int)((bound * (long)next(31)) >> 31);
            int bits, val;
            do
            {
                bits = next(31);
                val = bits % bound;
            } while (bits - val + (bound - 1) < 0);
            return val;
        }
    }
}
