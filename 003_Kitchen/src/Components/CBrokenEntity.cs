using Unity.Entities;

namespace Kitchen;

/// <summary>
/// Marks the sub-entity that shows an appliance as broken; it goes when the appliance is repaired.
/// </summary>
public struct CBrokenEntity : IComponentData
{
}
