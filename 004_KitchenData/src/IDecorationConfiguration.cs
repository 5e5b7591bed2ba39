/*
 * Exposes the IDecorator that a decoration configuration supplies, as a get-only property.
 */
namespace KitchenData
{
    public interface IDecorationConfiguration
    {
        IDecorator Decorator { get; }
    }
}
