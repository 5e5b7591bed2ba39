/*
 * Identifies an upgrade by ID, gives its maximum upgrade count, and supplies its name and
 * description text.
 */
namespace KitchenData
{
    public interface IUpgrade
    {
        int ID { get; }

        int MaximumUpgradeCount { get; }

        string UpgradeName { get; }

        string UpgradeDescription { get; }
    }
}
