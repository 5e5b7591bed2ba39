/*
 * Component holding one bool, IsLocked, false by default.
 */
using Unity.Entities;

namespace Kitchen;

public struct CTakesDuration : IComponentData
{
    public bool IsLocked;
}
