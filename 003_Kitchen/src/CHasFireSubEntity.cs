/*
 * Wraps one Entity as a component, and implicit conversions let it stand in for that Entity.
 */
using Unity.Entities;

namespace Kitchen;

public struct CHasFireSubEntity : IComponentData
{
    public Entity Entity;
    public static implicit operator Entity(CHasFireSubEntity c) => c.Entity;
    public static implicit operator CHasFireSubEntity(Entity c) => new CHasFireSubEntity { Entity = c };
}
