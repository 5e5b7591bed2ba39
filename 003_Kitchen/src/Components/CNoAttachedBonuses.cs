using Unity.Entities;

namespace Kitchen;

/// <summary>
/// Holders with this never receive attached effects.
/// </summary>
public struct CNoAttachedBonuses : IComponentData
{
}
