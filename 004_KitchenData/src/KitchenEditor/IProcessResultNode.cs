/*
 * Editor reference that also exposes its source processes through an XNode ProcessConnection.
 */
using XNode;

namespace KitchenEditor
{
    public interface IProcessResultNode : IGameDataReference
    {
        ProcessConnection SourceProcesses { get; }
    }
}
