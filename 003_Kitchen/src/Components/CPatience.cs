using Unity.Entities;

namespace Kitchen;

/// <summary>
/// A customer group that is waiting, and so losing patience.
/// </summary>
public struct CPatience : IComponentData
{
}
