/*
 * Item IDs with Min and Max counts plus mandatory and unlock flags; nothing here checks that Min
 * does not exceed Max.
 */
using System.Collections.Generic;

namespace KitchenData
{
    public struct ItemSetData
    {
        public List<int> Items;

        public bool IsMandatory;

        public bool RequiresUnlock;

        public int Min;

        public int Max;
    }
}
