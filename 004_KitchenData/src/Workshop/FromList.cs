/*
 * Individual condition that matches an appliance only if Appliances contains it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace KitchenData.Workshop
{
    public class FromList : IWorkshopIndividualCondition
    {
        public List<Appliance> Appliances = new List<Appliance>();
        public bool Matches(Appliance app) => Appliances.Contains(app);
    }

}
