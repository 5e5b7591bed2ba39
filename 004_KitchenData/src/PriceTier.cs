/*
 * Price tiers whose declared order differs from their values: MediumCheap is 6, the Deco tiers are
 * 7 to 10, and ExtremelyExpensive is 11.
 */
namespace KitchenData
{
    public enum PriceTier
    {
        Free,
        VeryCheap,
        Cheap,
        Medium,
        Expensive,
        VeryExpensive,
        ExtremelyExpensive = 11,
        MediumCheap = 6,
        DecoCheap,
        DecoMediumCheap,
        DecoMedium,
        DecoExpensive
    }
}
