/*
 * Group condition that ANDs together the ShoppingTags of every appliance in the list.
 */
using System.Collections.Generic;
using Sirenix.Utilities;

namespace KitchenData.Workshop
{
    public class MatchTags : IWorkshopGroupCondition
    {
        public bool RequireMismatch = false;
        public bool Matches(List<Appliance> apps)
        {
            if (apps.IsNullOrEmpty())
                return false;
            ShoppingTags tag = apps[0].ShoppingTags;
            foreach (var app in apps)
                tag &= app.ShoppingTags;
            // Without RequireMismatch it passes when at least one tag is shared by all; with it,
            // it passes only when none is.
            return RequireMismatch != (tag != 0);
        }
    }
}
