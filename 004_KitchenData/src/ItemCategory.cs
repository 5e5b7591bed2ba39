/*
 * Flags enum of item categories; Generic is 0, so HasFlag(Generic) is true for every value, and
 * each other member is a single bit that can be combined.
 */
using System;

namespace KitchenData
{
    [Flags]
    public enum ItemCategory
    {
        Generic = 0,
        Crates = 1,
        Documents = 2,
        MenuChoice = 4,
        LayoutChoice = 8,
        ProviderOnly = 16,
        Plant = 32,
        Contract = 64,
        NonLoadoutCrate = 128
    }
}
