/*
 * Orders candidates; the list is passed by ref, so implementations may replace it outright.
 */
using System.Collections.Generic;

namespace KitchenData
{
    public interface IUnlockSorter
    {
        void SortCards(ref List<Unlock> candidates, HashSet<int> current_cards, UnlockRequest request);
    }
}
