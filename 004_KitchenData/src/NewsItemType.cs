/*
 * News item kinds with implicit values 0 to 13; inserting a member renumbers every member after
 * it.
 */
namespace KitchenData
{
    public enum NewsItemType
    {
        Generic,
        Newspaper,
        GarageReward,
        FranchiseUpgrade,
        Dish,
        ExitButton,
        LevelProgress,
        NewLayout,
        CardList,
        Setting,
        MultiplayerExpGrant,
        Contract,
        CreateFranchise,
        ScrapFranchise
    }
}
