using KitchenData;
using Unity.Entities;

namespace Kitchen;

/// <summary>
/// The effect reaches every affected entity.
/// </summary>
public struct CEffectRangeGlobal : IComponentData, IEffectRange
{
}
