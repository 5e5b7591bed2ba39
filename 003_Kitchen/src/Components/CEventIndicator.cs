/*
 * Component holding a single EventType value for one entity.
 */
using Unity.Entities;

namespace Kitchen;

public struct CEventIndicator : IComponentData
{
    public EventType Event;
}
