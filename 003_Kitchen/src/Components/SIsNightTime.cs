using Unity.Entities;

namespace Kitchen;

/// <summary>
/// Present, as a singleton, while it is night.
/// </summary>
public struct SIsNightTime : IComponentData
{
}
