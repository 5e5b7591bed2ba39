/*
 * Lets an editor object report the GameDataObject it refers to, read-only.
 */
namespace KitchenEditor
{
    public interface IGameDataReference
    {
        KitchenData.GameDataObject RefersTo { get; }
    }
}
