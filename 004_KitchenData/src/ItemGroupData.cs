/*
 * Groups item sets under an ID, with a flag for whether a side is allowed.
 */
using System.Collections.Generic;

namespace KitchenData
{
    public struct ItemGroupData
    {
        public int ID;

        public List<ItemSetData> Sets;

        public bool CanHaveSide;
    }
}
