using System.Collections.Generic;

namespace Kitchen.Layouts
{
    public static class LayoutHelpers
    {
        /// <summary>
        /// The eight tiles around a tile: the four sides, then the four corners.
        /// </summary>
        public static readonly IReadOnlyList<LayoutPosition> AllNearby = new List<LayoutPosition>
        {
            new LayoutPosition(1, 0),
            new LayoutPosition(0, -1),
            new LayoutPosition(-1, 0),
            new LayoutPosition(0, 1),
            new LayoutPosition(1, 1),
            new LayoutPosition(1, -1),
            new LayoutPosition(-1, -1),
            new LayoutPosition(-1, 1)
        };
    }
}
