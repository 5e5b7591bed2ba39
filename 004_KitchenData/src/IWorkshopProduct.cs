/*
 * Try-style workshop contract: returns whether the input appliances yield a result, which is
 * passed out through result.
 */
using System.Collections.Generic;
using KitchenData.Workshop;

namespace KitchenData
{
    public interface IWorkshopProduct
    {
        public bool GetResult(List<Appliance> inputs, out Appliance result);
    }
}
