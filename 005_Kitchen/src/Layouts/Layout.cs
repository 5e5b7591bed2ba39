/*
 * Enumerates kinds of room and kinds of feature, most of the feature kinds being door variants.
 */
namespace Kitchen.Layouts
{
    public enum RoomType
    {
        /// <summary>
        /// As the zero member, NoRoom is the value of a default RoomType, and Generic likewise for
        /// FeatureType.
        /// </summary>
        NoRoom,
        Unassigned,
        Dining,
        Kitchen,
        Garden,
        FrontEntrance,
        SocialSpace,
        Bedroom,
        Garage,
        Office,
        Workshop,
        Contracts,
        Trophies,
        Locations,
        Storage,
    }

    public enum FeatureType
    {
        Generic,
        Door,
        Hatch,
        FrontDoor,
        DoorReversed,
        EmployeesOnlyDoor,
        LightDoor,
        MissingDoor,
    }
}
