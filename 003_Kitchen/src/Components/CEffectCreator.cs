using Unity.Entities;

namespace Kitchen;

/// <summary>
/// An item that becomes the effect Source when it is put on a table set.
/// </summary>
public struct CEffectCreator : IComponentData
{
    public int Source;
    public bool AffectTables;
    public bool AllowMultiple;
}
