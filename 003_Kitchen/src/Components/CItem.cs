/*
 * Component holding an int ID that converts implicitly to int, not back.
 */
using Unity.Entities;

namespace Kitchen;

public struct CItem : IComponentData
{
    public int ID;

    public static implicit operator int(CItem c) => c.ID;
}
