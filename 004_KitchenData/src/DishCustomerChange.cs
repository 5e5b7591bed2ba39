/*
 * Six customer-change values for a dish, numbered from zero, None first.
 */
namespace KitchenData
{
    public enum DishCustomerChange
    {
        None,
        SmallIncrease,
        LargeIncrease,
        SmallDecrease,
        LargeDecrease,
        FranchiseTier
    }
}
