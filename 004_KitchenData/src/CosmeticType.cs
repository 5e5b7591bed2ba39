/*
 * Cosmetic categories: Null (zero, the default), Hat and Outfit.
 */
namespace KitchenData
{
    public enum CosmeticType
    {
        Null,
        Hat,
        Outfit
    }
}
