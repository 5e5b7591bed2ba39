/*
 * Component holding a group entity, converting implicitly to Entity only.
 */
using Unity.Entities;

namespace Kitchen;

public struct COccupiedByGroup : IComponentData
{
    public Entity Group;

    public static implicit operator Entity(COccupiedByGroup c) => c.Group;
}
