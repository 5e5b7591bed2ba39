/*
 * Individual condition that matches any appliance and ignores its argument.
 */
namespace KitchenData.Workshop
{
    public class Always : IWorkshopIndividualCondition
    {
        public bool Matches(Appliance _) => true;
    }
}
