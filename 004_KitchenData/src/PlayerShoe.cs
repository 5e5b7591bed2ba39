/*
 * Shoe choices; None is 0, so the default value is None.
 */
namespace KitchenData
{
    public enum PlayerShoe
    {
        None,
        Trainers,
        WorkBoots,
        Wellies,
        Slippers,
        Crocs
    }
}
