/*
 * Game-data class that adds ItemStorage flags to the GameDataObject base.
 */
namespace KitchenData
{
    public class Item : GameDataObject
    {
        public ItemStorage ItemStorageFlags;
    }
}
