/*
 * Empty tag component, added by type alone since it carries no data.
 */
using Unity.Entities;

namespace Kitchen;

public struct CDurationRequiresDeskTarget : IComponentData
{
}
