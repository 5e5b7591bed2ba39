/*
 * Picks an UnlockOptions pair of two Unlocks from the candidate list for a request.
 */
using System.Collections.Generic;

namespace KitchenData
{
    public interface IUnlockSelector
    {
        UnlockOptions GetOptions(List<Unlock> candidates, HashSet<int> current_cards, UnlockRequest request);
    }
}
