/*
 * Four directions, each its own bit, combine by bitwise OR; Null means none.
 */
namespace Kitchen
{
    [System.Flags]
    public enum Orientation
    {
        Null = 0,
        Right = 1,
        Down = 2,
        Left = 4,
        Up = 8
    }
}
