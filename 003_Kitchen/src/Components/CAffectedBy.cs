/*
 * Buffer element that wraps one Entity and converts to and from Entity implicitly.
 */
using Unity.Entities;

namespace Kitchen;

public struct CAffectedBy : IBufferElementData
{
    public Entity Entity;

    public static implicit operator Entity(CAffectedBy c) => c.Entity;
    public static implicit operator CAffectedBy(Entity c) => new CAffectedBy { Entity = c };
}
