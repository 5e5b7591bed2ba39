/*
 * Menu courses numbered in declaration order, with Complete last at 4, after Side.
 */
namespace KitchenData
{
    public enum MenuPhase
    {
        Starter,
        Main,
        Dessert,
        Side,
        Complete
    }
}
