/*
 * Component holding one entity reference; a default value holds Entity.Null.
 */
using Unity.Entities;

namespace Kitchen;

public struct CItemHolder : IComponentData
{
    public Entity HeldItem;
}
