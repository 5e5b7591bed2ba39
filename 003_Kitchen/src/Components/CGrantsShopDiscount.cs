using Unity.Entities;

namespace Kitchen;

/// <summary>
/// The discount as a fraction: 0.2 is 20%.
/// </summary>
public struct CGrantsShopDiscount : IComponentData
{
    public float Amount;
}
