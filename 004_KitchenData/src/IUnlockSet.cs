/*
 * Yields the Unlock cards a set offers for a given UnlockRequest, as an IEnumerable.
 */
using System.Collections.Generic;

namespace KitchenData
{
    public interface IUnlockSet
    {
        IEnumerable<Unlock> GetCardSet(UnlockRequest request);
    }
}
