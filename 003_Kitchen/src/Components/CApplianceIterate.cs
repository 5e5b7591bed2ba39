/*
 * Component holding one float, ChangeFactor, for an entity; it has no logic.
 */
using Unity.Entities;

namespace Kitchen;

public struct CApplianceIterate : IComponentData
{
    public float ChangeFactor;
}
