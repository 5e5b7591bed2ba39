/*
 * Individual condition that passes appliances whose IsAnUpgrade is true.
 */
namespace KitchenData.Workshop
{
    public class IsUpgrade : IWorkshopIndividualCondition
    {
        public bool Matches(Appliance app)
        {
            return app.IsAnUpgrade;
        }
    }
}
