/*
 * Component holding an appliance ID, a price, an in-use flag and three state flags.
 */
using Unity.Entities;

namespace Kitchen;

public struct CBlueprintStore : IComponentData
{
    public bool InUse;
    public int ApplianceID;
    public int Price;
    public bool HasBeenUpgraded;
    public bool HasBeenMadeFree;
    public bool HasBeenCopied;
}
