/*
 * Component holding a DrinkData value and a visibility flag for one entity.
 */
using Unity.Entities;

namespace Kitchen;

public struct CDrinkProvider : IComponentData
{
    public DrinkData Drink;
    public bool IsVisible;
}
