/*
 * Two menu kinds: Static (zero, the default) and Fish.
 */
namespace KitchenData
{
    public enum DynamicMenuType
    {
        Static,
        Fish
    }
}
