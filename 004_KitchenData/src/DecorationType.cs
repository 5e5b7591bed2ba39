/*
 * Flag set of decoration styles; each member is its own bit, so values combine.
 */
using System;

namespace KitchenData
{
    [Flags]
    public enum DecorationType
    {
        Null = 0,
        Exclusive = 1,
        Affordable = 1 << 1,
        Charming = 1 << 2,
        Formal = 1 << 3,

        Kitchen = 1 << 4
    }
}
