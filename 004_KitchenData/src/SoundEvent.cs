/*
 * Sound event names; ReferableObjects.Clips uses them as keys to find audio assets.
 */
namespace KitchenData
{
    public enum SoundEvent
    {
        ProcessComplete,
        ProcessCompleteSpecial,
        ItemDelivered,
        MessCreated,
        MopWater,
        BookingDeskRing,
        HalloweenTrick,
        HalloweenTreat
    }
}
