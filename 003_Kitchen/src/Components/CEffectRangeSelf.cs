using KitchenData;
using Unity.Entities;

namespace Kitchen;

/// <summary>
/// The effect reaches only the entity that carries it.
/// </summary>
public struct CEffectRangeSelf : IComponentData, IEffectRange
{
}
