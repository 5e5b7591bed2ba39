/*
 * Buffer element holding one Entity, Chair, without implicit conversions.
 */
using Unity.Entities;

namespace Kitchen;

public struct CTablePlace : IBufferElementData
{
    public Entity Chair;
}
