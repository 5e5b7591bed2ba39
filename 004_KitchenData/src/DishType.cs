/*
 * Dish course kinds; Null comes last with value 6, not zero.
 */
namespace KitchenData
{
    public enum DishType
    {
        Base,
        Main,
        Extra,
        Side,
        Starter,
        Dessert,
        Null
    }
}
