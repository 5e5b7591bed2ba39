/*
 * Component holding an int ID and a flag allowing duplicates.
 */
using Unity.Entities;

namespace Kitchen;

public struct CGrantsExtraBlueprint : IComponentData
{
    public int ID;
    public bool CanBeDuplicated;
}
