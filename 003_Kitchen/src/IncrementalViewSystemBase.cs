using Kitchen.Components;

namespace Kitchen
{
    /// <summary>
    /// Sends entities' data to their linked views, which update only when it changed.
    /// </summary>
    public abstract class IncrementalViewSystemBase<T> : GenericSystemBase where T : struct, IViewData.ICheckForChanges<T>
    {
        protected void SendUpdate(CLinkedView view, T data) => UpdatableObjectView<T>.Send(view, data);
    }
}
