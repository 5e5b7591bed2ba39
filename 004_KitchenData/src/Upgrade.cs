/*
 * Workshop product that gives an upgrade of an input that has upgrades.
 */
using System;
using System.Collections.Generic;

namespace KitchenData
{
    public class Upgrade : IWorkshopProduct
    {
        public bool GetResult(List<Appliance> inputs, out Appliance result)
        {
            result = null;
            // Later inputs overwrite earlier picks, so the result comes from the last input whose
            // HasUpgrades is true.
            foreach (Appliance input in inputs)
            {
                if (input.HasUpgrades)
                    result = input.Upgrades.Random();
            }
            return result != null;
        }
    }
}
