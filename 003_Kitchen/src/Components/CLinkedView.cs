using Unity.Entities;

namespace Kitchen.Components;

/// <summary>
/// Links an entity to the view that shows it; the view is linked under the same Identity.
/// </summary>
public struct CLinkedView : IComponentData
{
    public int Identity;
}
