/*
 * True for a non-empty list in which every appliance has the first one's ID; null or empty lists
 * fail.
 */
using System.Collections.Generic;
using System.Linq;
using Sirenix.Utilities;

namespace KitchenData.Workshop
{
    public class AllSame : IWorkshopGroupCondition
    {
        public bool Matches(List<Appliance> apps)
        {
            if (apps.IsNullOrEmpty())
                return false;
            int id = apps[0].ID;
            return apps.All(app => app.ID == id);
        }
    }
}
