using KitchenData;
using Unity.Entities;

namespace Kitchen;

/// <summary>
/// The effect reaches the table set of the entity that carries it.
/// </summary>
public struct CEffectRangeTableSet : IComponentData, IEffectRange
{
}
