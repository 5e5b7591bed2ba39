/*
 * Component holding two independent bool requirement flags, both false by default.
 */
using Unity.Entities;

namespace Kitchen;

public struct CDurationRequirement : IComponentData
{
    public bool NeedsBeforeClosing;
    public bool NeedsScheduledCustomers;
}
