/*
 * Buffer element that wraps one Entity and converts both ways, so Entity values can be added
 * directly.
 */
using Unity.Entities;

namespace Kitchen;

public struct CAttachments : IBufferElementData
{
    public Entity Entity;

    public static implicit operator Entity(CAttachments c) => c.Entity;
    public static implicit operator CAttachments(Entity c) => new CAttachments { Entity = c };
}
