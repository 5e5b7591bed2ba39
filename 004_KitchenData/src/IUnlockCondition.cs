/*
 * Decides from the candidates, the current card IDs and the request whether to provide unlocks.
 */
using System.Collections.Generic;

namespace KitchenData
{
    public interface IUnlockCondition
    {
        bool ShouldProvide(List<Unlock> candidates, HashSet<int> current_cards, UnlockRequest request);
    }
}
