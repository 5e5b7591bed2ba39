using Unity.Entities;

namespace Kitchen.ShopBuilder;

/// <summary>
/// An appliance that the shop may offer; IsRemoved once a shop rule has taken it out.
/// </summary>
public struct CShopBuilderOption : IComponentData
{
    public int Appliance;
    public bool IsRemoved;

    public bool IsSuitableForDesk() => !IsRemoved;
}
