/*
 * Composite condition: an appliance passes only if every listed condition matches it, and an empty
 * list passes everything.
 */
using System.Collections.Generic;
using System.Linq;

namespace KitchenData.Workshop
{
    public class AllConditions : IWorkshopIndividualCondition
    {
        public List<IWorkshopIndividualCondition> Conditions = new List<IWorkshopIndividualCondition>();

        public bool Matches(Appliance app)
        {
            return Conditions.All(c => c.Matches(app));
        }
    }

}
