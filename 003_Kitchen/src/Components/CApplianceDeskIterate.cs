using Unity.Entities;

namespace Kitchen;

/// <summary>
/// A desk that offers something new each time an update is requested.
/// </summary>
public struct CApplianceDeskIterate : IComponentData
{
    public bool RequestUpdate;
    public bool IsLocked;
    public float AverageTime;
    public float NextUpdateTime;
}
