/*
 * Combinable shop tags, each a single bit from 1 to 8192; None is 0, and HasFlag(None) is true for
 * any value.
 */
using System;

namespace KitchenData
{
    [Flags]
    public enum ShoppingTags
    {
        None = 0,
        Basic = 1,
        Decoration = 2,
        Technology = 4,
        FrontOfHouse = 8,
        Plumbing = 16,
        Cooking = 32,
        Automation = 64,
        Christmas = 128,
        Misc = 256,
        Office = 512,
        BlueprintUpgrader = 1024,
        BlueprintStore = 2048,
        Halloween = 4096,
        SpecialEvent = 8192,
    }
}
