using Unity.Entities;

namespace Kitchen;

/// <summary>
/// Another appliance may be placed on this one's tile, which displaces it.
/// </summary>
public struct CAllowPlacingOver : IComponentData
{
}
