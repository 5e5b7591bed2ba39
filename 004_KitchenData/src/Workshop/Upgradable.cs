/*
 * Individual condition that passes appliances whose HasUpgrades is true.
 */
namespace KitchenData.Workshop
{
    public class Upgradable : IWorkshopIndividualCondition
    {
        public bool Matches(Appliance app)
        {
            return app.HasUpgrades;
        }
    }
}
