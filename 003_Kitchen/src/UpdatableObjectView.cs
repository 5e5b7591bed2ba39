using System.Collections.Generic;
using System.Linq;
using Kitchen.Components;
using UnityEngine;

namespace Kitchen
{
    /// <summary>
    /// A view that shows an entity. It is linked under the Identity of the entity's CLinkedView,
    /// and UpdateData runs for each piece of data sent to it that differs from the last.
    /// </summary>
    public abstract class UpdatableObjectView<T> : MonoBehaviour where T : struct, IViewData.ICheckForChanges<T>
    {
        static readonly Dictionary<int, UpdatableObjectView<T>> Linked = new Dictionary<int, UpdatableObjectView<T>>();

        bool HasData;
        T Last;

        public void Link(CLinkedView link)
        {
            Linked[link.Identity] = this;
            Initialise();
        }

        public virtual void Initialise()
        {
        }

        protected abstract void UpdateData(T data);

        /// <summary>
        /// Unlinks the view, so that nothing more is sent to it.
        /// </summary>
        protected void Remove()
        {
            foreach (int identity in Linked.Where(pair => pair.Value == this).Select(pair => pair.Key).ToList())
                Linked.Remove(identity);
        }

        internal static void Send(CLinkedView link, T data)
        {
            if (!Linked.TryGetValue(link.Identity, out UpdatableObjectView<T> view) || view.HasData && !data.IsChangedFrom(view.Last))
                return;
            view.HasData = true;
            view.Last = data;
            view.UpdateData(data);
        }
    }
}
