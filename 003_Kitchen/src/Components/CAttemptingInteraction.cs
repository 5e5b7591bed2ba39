using Unity.Entities;

namespace Kitchen;

/// <summary>
/// A player's attempt to interact with Target; Performed once a system has carried it out.
/// </summary>
public struct CAttemptingInteraction : IComponentData
{
    public Entity Target;
    public bool Performed;
}
