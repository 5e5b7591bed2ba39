using Unity.Entities;

namespace Kitchen;

/// <summary>
/// A singleton asking for the effects to be worked out again.
/// </summary>
public struct SRequireEffectUpdate : IComponentData
{
}
