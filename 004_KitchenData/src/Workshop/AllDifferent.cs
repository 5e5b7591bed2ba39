/*
 * True for a non-empty list whose appliance IDs are all distinct, because the HashSet of IDs must
 * match the list length.
 */
using System.Collections.Generic;
using System.Linq;
using Sirenix.Utilities;

namespace KitchenData.Workshop
{
    public class AllDifferent : IWorkshopGroupCondition
    {
        public bool Matches(List<Appliance> apps)
        {
            if (apps.IsNullOrEmpty())
                return false;
            return new HashSet<int>(apps.Select(a => a.ID)).Count == apps.Count;
        }
    }
}
