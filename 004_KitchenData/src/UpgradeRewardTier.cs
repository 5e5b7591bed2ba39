/*
 * Upgrade reward tiers, from Failure (0) up to High (3).
 */
namespace KitchenData
{
    public enum UpgradeRewardTier
    {
        Failure,
        Low,
        Medium,
        High
    }
}
