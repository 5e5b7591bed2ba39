/*
 * Four footprint values, numbered from zero: PlacementTile, Free, Occupied and Reserved.
 */
namespace KitchenData
{
    public enum ApplianceFootprint
    {
        PlacementTile,
        Free,
        Occupied,
        Reserved
    }
}
