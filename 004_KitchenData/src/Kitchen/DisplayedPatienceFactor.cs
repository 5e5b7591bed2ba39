/*
 * Flag set for displayed patience: player in view and/or nearby, as combinable bits.
 */
using System;

namespace Kitchen
{
    [Flags]
    public enum DisplayedPatienceFactor
    {
        None = 0,
        PlayerInView = 1 << 0,
        PlayerNearby = 1 << 1
    }
}
