/*
 * Component holding one entity reference, Holder; default holds Entity.Null.
 */
using Unity.Entities;

namespace Kitchen;

public struct CHeldBy : IComponentData
{
    public Entity Holder;
}
