using UnityEngine;

namespace Kitchen.Layouts
{
    /// <summary>
    /// A tile offset on the layout grid: x runs along the world x axis and y along the world z axis.
    /// </summary>
    public struct LayoutPosition
    {
        public int x;
        public int y;

        public LayoutPosition(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public static explicit operator Vector3(LayoutPosition position) => new Vector3(position.x, 0, position.y);
    }
}
