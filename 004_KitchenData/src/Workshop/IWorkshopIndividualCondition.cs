/*
 * Workshop condition tested against a single appliance at a time.
 */
namespace KitchenData.Workshop
{
    public interface IWorkshopIndividualCondition : IWorkshopCondition
    {
        bool Matches(Appliance app);
    }
}
