/*
 * Component holding one entity reference to the set this entity belongs to.
 */
using Unity.Entities;

namespace Kitchen;

public struct CPartOfTableSet : IComponentData
{
    public Entity TableSet;
}
