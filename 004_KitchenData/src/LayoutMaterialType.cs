/*
 * Two layout material kinds; Wallpaper is 0 and so the default value.
 */
namespace KitchenData
{
    public enum LayoutMaterialType
    {
        Wallpaper,
        Floor
    }
}
