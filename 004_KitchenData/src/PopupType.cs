/*
 * Popup kinds with explicit numbers; 5 has no member, so (PopupType)5 is an unnamed value, and
 * Null at 0 is the default.
 */
namespace KitchenData
{
    public enum PopupType
    {
        Null = 0,
        LoadPreviousSave = 1,
        AbandonRestaurant = 2,
        RestartRestaurantAfterFailure = 3,
        StartTutorial = 4,
        EnterPracticeMode = 6,
        PracticeBlockedByParcelOrHolding = 7,
        ScrapFranchiseInFranchiseMode = 8,
        EndDayPopup = 9,
        EndDemoPopup = 10,
        Recipe = 11,
        LeaveTutorial = 12,
        QuitToLobby = 13,
        SpeedrunCompleted = 14,
        AbandonSave = 15,
    }
}
