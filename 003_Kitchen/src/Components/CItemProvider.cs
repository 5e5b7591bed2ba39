using Unity.Entities;

namespace Kitchen;

/// <summary>
/// Stock of one item. A Maximum of 0 or less means an unlimited supply.
/// </summary>
public struct CItemProvider : IComponentData
{
    public int ProvidedItem;
    public int Available;
    public int Maximum;
    public bool AutoPlaceOnHolder;
    public bool AutoGrabFromHolder;
    public bool PreventReturns;

    public void SetAsItem(int item)
    {
        ProvidedItem = item;
    }
}
