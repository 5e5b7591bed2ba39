/*
 * Unlock labels numbered 0 to 3; None is 0 and so the default.
 */
namespace KitchenData
{
    public enum UnlockLabel
    {
        None,
        Standard,
        Franchise,
        Theme
    }
}
