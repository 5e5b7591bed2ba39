/*
 * Extension helpers that treat an int as a bit mask.
 */
namespace KitchenData
{
    public static class IntExtensions
    {
        // Bit magic
        public static bool GetBit(this int b, int pos) => (b & (1 << pos)) != 0;
        public static int SetBit(this int b, int pos) => b | (1 << pos);
        public static int CountBits(this int b)
        {
            int count = 0;
            while (b > 0)
            {
                // Each pass clears the lowest set bit: 6 becomes 4, then 0, giving 2. Negative
                // input gives 0.
                b = b & (b - 1);
                count++;
            }
            return count;
        }
    }
}
