using KitchenData;
using Unity.Entities;

namespace Kitchen;

/// <summary>
/// The effect reaches the tile in front of the entity that carries it.
/// </summary>
public struct CEffectRangeDirectional : IComponentData, IEffectRange
{
}
