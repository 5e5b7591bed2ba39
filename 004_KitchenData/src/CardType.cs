/*
 * Seven card categories, numbered from zero, with Default first.
 */
namespace KitchenData
{
    public enum CardType
    {
        Default,
        FranchiseTier,
        Contract,
        ThemeUnlock,
        HalloweenTreat,
        HalloweenTrick,
        Setting
    }
}
