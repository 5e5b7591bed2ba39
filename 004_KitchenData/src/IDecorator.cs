namespace KitchenData
{
    /// <summary>
    /// Places decorations in a layout.
    /// </summary>
    public interface IDecorator
    {
    }
}
