/*
 * Five tool kinds, with None as the zero default.
 */
namespace KitchenData
{
    public enum DurationToolType
    {
        None,
        FireExtinguisher,
        RepairKit,
        Clean,
        Desks
    }
}
