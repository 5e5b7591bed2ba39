namespace KitchenData
{
    /// <summary>
    /// An item made of other items, such as a plated dish.
    /// </summary>
    public class ItemGroup : Item
    {
    }
}
