/*
 * Workshop condition tested against a whole list of appliances at once.
 */
using System.Collections.Generic;

namespace KitchenData.Workshop
{
    public interface IWorkshopGroupCondition : IWorkshopCondition
    {
        bool Matches(List<Appliance> apps);
    }
}
