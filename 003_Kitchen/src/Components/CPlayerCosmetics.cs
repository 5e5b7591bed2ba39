/*
 * Component holding one PlayerShoe value, a type from KitchenData.
 */
using KitchenData;
using Unity.Entities;

namespace Kitchen;

public struct CPlayerCosmetics : IComponentData
{
    public PlayerShoe Shoe;
}
