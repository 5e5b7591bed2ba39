/*
 * Band returns the first index whose threshold is >= input, or Length if there is none. With {1,
 * 5}, 3 gives 1 and 9 gives 2.
 */
namespace KitchenData
{
    public static class IntHelpers
    {
        public static int Band(float input, float[] bands)
        {
            for (int i = 0; i < bands.Length; i++)
                if (input <= bands[i])
                    return i;
            return bands.Length;
        }
    }
}
