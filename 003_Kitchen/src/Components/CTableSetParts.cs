/*
 * Buffer element wrapping one Entity, converting both ways, so a buffer accepts plain entities.
 */
using Unity.Entities;

namespace Kitchen;

public struct CTableSetParts : IBufferElementData
{
    public Entity Entity;

    public static implicit operator Entity(CTableSetParts c) => c.Entity;
    public static implicit operator CTableSetParts(Entity c) => new CTableSetParts { Entity = c };
}
