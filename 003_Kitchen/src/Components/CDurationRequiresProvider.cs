/*
 * Component holding a required item ID and a minimum item count.
 */
using Unity.Entities;

namespace Kitchen;

public struct CDurationRequiresProvider : IComponentData
{
    public int RequiredItem;
    public int MinimumItems;
}
