/*
 * Tool attach points; Generic is 0, so it is the default.
 */
namespace KitchenData
{
    public enum ToolAttachPoint
    {
        Generic,
        Mop,
        Hand,
        NoPose,
        HandFlat
    }
}
