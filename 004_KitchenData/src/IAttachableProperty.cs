namespace KitchenData
{
    /// <summary>
    /// A property that game data can attach to the entities made from it.
    /// </summary>
    public interface IAttachableProperty
    {
    }
}
