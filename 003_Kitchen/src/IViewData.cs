namespace Kitchen
{
    /// <summary>
    /// Data that a system sends to a view.
    /// </summary>
    public interface IViewData
    {
        /// <summary>
        /// Data that can tell whether it differs from what was sent before.
        /// </summary>
        public interface ICheckForChanges<T> : IViewData
        {
            bool IsChangedFrom(T check);
        }
    }
}
