/*
 * Tutorial messages with explicit, contiguous values 0 to 24; Null at 0 is the default, so an
 * unset message field reads Null rather than CookFish. The explicit numbers keep each member's
 * value fixed even if members are reordered.
 */
namespace KitchenData
{
    public enum TutorialMessage
    {
        Null = 0,
        CookFish = 1,
        PickUpFish = 2,
        PlateFish = 3,
        WaitFishCook = 4,
        TakeCustomerOrder = 5,
        DeliverFish = 6,
        PickUpDirtyDish = 7,
        WashDirtyDish = 8,
        ChopPotato = 9,
        CookPotato = 10,
        DeliverSide = 11,
        PickUpPotato = 12,
        CleanMess = 13,
        TakePairOrder = 14,
        DeliverPair = 15,
        TakeImpatientOrder = 16,
        DeliverImpatient = 17,
        AimOfGame = 18,
        Congratulations = 19,
        Splittable = 20,
        Fire = 21,
        Redecorate = 22,
        Progression = 23,
        Losing = 24
    }
}
