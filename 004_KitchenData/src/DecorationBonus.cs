/*
 * Decoration bonus kinds with fixed integer values, plus two float constants named after
 * QueuePatienceIncrease and BonusPatienceNearby.
 */
namespace KitchenData
{
    public enum DecorationBonus
    {
        None,
        QueuePatienceIncrease,
        MoneyPerDelivery,
        InfinitePatienceIfQueue = 4,
        WaitTimeDecrease,
        ConsumableReuseChance,

        /// <summary>
        /// These explicit values fill the gaps left above: 3 is skipped there, and WaitTimeDecrease
        /// and ConsumableReuseChance take 5 and 6, so each value from 0 to 19 appears once.
        /// </summary>
        ExtraSides = 3,
        FewerSides = 7,
        IncreasedServicePatience = 8,

        BonusPatienceNearby = 9,
        ResetPatienceAbility = 10,

        DestroyTableWhenLeave = 11,
        DecreasedOrderPatience = 12,
        IncreasedOrderChangeChance = 13,
        IncreasedMess = 14,
        DecreasedMess = 15,
        IncreasedDeliveryPatience = 16,
        PreventMess = 17,
        InformalService = 18,
        SeatWithoutClear = 19
    }

    public static class DecorationBonusStats
    {
        public const float QueuePatienceIncreaseBoost = 0.75f;

        public const float BonusPatienceNearbyFactor = 0.5f;
    }
}
