/*
 * Workshop product that picks from a fixed Results list, leaving out any appliance that is itself
 * an input. It fails if nothing remains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.Utilities;

namespace KitchenData.Workshop
{
    public class Fixed : IWorkshopProduct
    {
        public List<Appliance> Results = new List<Appliance>();

        public bool GetResult(List<Appliance> inputs, out Appliance result)
        {
            result = null;
            if (Results.IsNullOrEmpty())
            {
                return false;
            }
            var filtered = new List<Appliance>(Results);
            // Filters a copy, so Results is untouched. For example, Results {A, B} with inputs {A}
            // leaves only B.
            filtered.RemoveAll(inputs.Contains);
            if (filtered.Count == 0)
            {
                return false;
            }
            result = filtered.Random();
            return true;
        }
    }

}
