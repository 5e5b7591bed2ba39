/*
 * Component holding a DrinkType choice and a visibility flag for one entity.
 */
using Unity.Entities;

namespace Kitchen;

public struct CApplianceDrinkDispenser : IComponentData
{
    public DrinkType DrinkType;
    public bool IsVisible;
}
