using Unity.Entities;

namespace Kitchen;

/// <summary>
/// The blueprint store a desk works on, and what the store must allow.
/// </summary>
public struct CDeskTarget : IComponentData
{
    public Entity Target;
    public float NextTarget;
    public float RetargetTime;
    public bool RequireMakeFree;
    public bool RequireCopyable;
    public bool RequireUpgrade;
}
