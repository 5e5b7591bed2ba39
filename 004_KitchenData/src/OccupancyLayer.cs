/*
 * Four occupancy layers; Default is 0, followed by Wall, Floor and Ceiling.
 */
namespace KitchenData
{
    public enum OccupancyLayer
    {
        Default,
        Wall,
        Floor,
        Ceiling
    }
}
