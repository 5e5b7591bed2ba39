/*
 * Component holding one int, Dish, an ID to look up in game data.
 */
using Unity.Entities;

namespace Kitchen;

public struct CDishInfo : IComponentData
{
    public int Dish;
}
