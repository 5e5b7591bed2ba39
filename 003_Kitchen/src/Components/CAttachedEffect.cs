using Unity.Entities;

namespace Kitchen;

/// <summary>
/// An effect attached to Parent, made from the creator item whose Source it keeps.
/// </summary>
public struct CAttachedEffect : IComponentData
{
    public Entity Parent;
    public int Source;
}
