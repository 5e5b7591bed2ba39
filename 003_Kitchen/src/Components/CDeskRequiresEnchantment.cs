/*
 * Empty tag component that marks an entity and carries no data.
 */
using Unity.Entities;

namespace Kitchen;

public struct CDeskRequiresEnchantment : IComponentData
{
}
