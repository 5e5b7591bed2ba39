/*
 * Workshop product that picks a random appliance from all game data, with switches for
 * purchasability, decorations and shared tags. It fails on empty input or when no candidate
 * survives the filter.
 */
using System.Linq;
using Sirenix.Utilities;

namespace KitchenData.Workshop
{
    public class Random : IWorkshopProduct
    {
        public bool OnlyPurchasable = false;
        public bool RefuseDecorations = true;
        public bool MatchTags = false;

        public bool GetResult(System.Collections.Generic.List<Appliance> inputs, out Appliance result)
        {
            result = null;
            if (inputs.IsNullOrEmpty())
                return false;

            ShoppingTags tag = inputs[0].ShoppingTags;

            // With MatchTags, tag becomes the intersection of the inputs' tags, and a candidate
            // must share at least one of them.
            if (MatchTags)
                foreach (var input in inputs)
                    tag &= input.ShoppingTags;

            // Excluded: the inputs themselves, special-event items, duplicate-only or unique-only
            // items, and anything with shop requirements. Decorations are excluded too unless
            // RefuseDecorations is false.
            var options = GameData.Main.Get<Appliance>().Where(a =>
                !inputs.Contains(a) &&
                (MatchTags == false || (a.ShoppingTags & tag) != 0) &&
                (RefuseDecorations == false || !a.ShoppingTags.HasFlag(ShoppingTags.Decoration)) &&
                !a.ShoppingTags.HasFlag(ShoppingTags.SpecialEvent) &&
                !a.SellOnlyAsDuplicate &&
                !a.SellOnlyAsUnique && (a.RequiresForShop.IsNullOrEmpty() && a.RequiresProcessForShop.IsNullOrEmpty()) && (OnlyPurchasable == false || a.IsPurchasable)).ToList();
            if (options.Count == 0)
                return false;
            result = options.Random();
            return true;
        }
    }

}
