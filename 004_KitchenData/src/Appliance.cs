using System.Collections.Generic;

namespace KitchenData
{
    public class Appliance : GameDataObject
    {
        public ShoppingTags ShoppingTags;

        public bool IsPurchasable;

        public bool SellOnlyAsDuplicate;

        public bool SellOnlyAsUnique;

        public bool IsAnUpgrade;

        public bool HasEnchantments;

        /// <summary>
        /// The appliances this one can turn into.
        /// </summary>
        public List<Appliance> Upgrades = new List<Appliance>();

        /// <summary>
        /// Appliances and process IDs that must be owned before this one is offered in the shop.
        /// </summary>
        public List<Appliance> RequiresForShop = new List<Appliance>();

        public List<int> RequiresProcessForShop = new List<int>();

        public bool HasUpgrades => Upgrades.Count > 0;
    }
}
