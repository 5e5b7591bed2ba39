/*
 * Wraps one Entity as a component, and implicit conversions let it stand in for that Entity.
 */
using Unity.Entities;

namespace Kitchen;

public struct CHasBrokenSubEntity : IComponentData
{
    public Entity Entity;
    public static implicit operator Entity(CHasBrokenSubEntity c) => c.Entity;
    public static implicit operator CHasBrokenSubEntity(Entity c) => new CHasBrokenSubEntity { Entity = c };
}
