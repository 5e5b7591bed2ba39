/*
 * Component holding one entity reference, CurrentTool; default is Entity.Null.
 */
using Unity.Entities;

namespace Kitchen;

public struct CToolUser : IComponentData
{
    public Entity CurrentTool;
}
