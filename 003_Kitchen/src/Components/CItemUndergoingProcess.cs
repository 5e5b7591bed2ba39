/*
 * Component holding a process ID and a bool IsBad flag.
 */
using Unity.Entities;

namespace Kitchen;

public struct CItemUndergoingProcess : IComponentData
{
    public int Process;
    public bool IsBad;
}
