/*
 * Unlock groups with gaps in their values: Generic is 0, Dish is 1, the themes are 3 and 4, and
 * Special is 6.
 */
namespace KitchenData
{
    public enum UnlockGroup
    {
        Generic,
        Dish,
        PrimaryTheme = 3,
        SecondaryTheme = 4,
        Special = 6
    }
}
