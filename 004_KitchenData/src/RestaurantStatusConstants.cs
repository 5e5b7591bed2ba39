/*
 * Float tuning constants, two of them named after RestaurantStatus members; because they are
 * const, their values compile into every caller.
 */
namespace KitchenData
{
    public static class RestaurantStatusConstants
    {
        public const float CustomersLosePatienceInRoom = 4f;

        public const float CustomersAfterClosingTime = 1.2f;

        public const float CustomerRushFactor = 2f;

        public const float PreparationTimeFactor = 0.2f;
    }
}
