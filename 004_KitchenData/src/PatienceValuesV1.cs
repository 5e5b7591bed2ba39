/*
 * Patience settings as plain fields: float amounts and delivery bonuses, plus boolean switches; a
 * default instance is all zeros and false.
 */
namespace KitchenData
{
    public struct PatienceValuesV1
    {
        /// <summary>
        /// Eating through GetFoodDelivered share names with PatienceReason members; its Queue
        /// reasons have no float here.
        /// </summary>
        public float Eating;

        public float Thinking;

        public float Seating;

        public float Service;

        public float WaitForFood;

        public float GetFoodDelivered;

        public float DrinkDeliverBonus;

        public float ItemDeliverBonus;

        public float FoodDeliverBonus;

        public bool SkipWaitPhase;

        public bool InfinitePatienceIfQueue;

        public bool DestroyTableIfLeave;

        public bool BonusPatienceWhenNearby;

        public bool ResetPatienceOption;

        public bool ProvidesQueuePatienceBoost;
    }
}
