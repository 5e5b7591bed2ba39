using KitchenData;
using Unity.Entities;

namespace Kitchen;

/// <summary>
/// A provider that takes on the type of the first item returned to it while empty.
/// </summary>
public struct CDynamicItemProvider : IComponentData
{
    public ItemStorage StorageFlags;
}
