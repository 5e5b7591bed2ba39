/*
 * Reasons for a start-of-day warning, with Ready as the zero default.
 */
namespace Kitchen
{
    public enum StartDayWarning
    {
        Ready,
        PlayersNotReady,
        TableSize,
        Post,
        MoreThanOneTable,
        Popup,
        SellingRequiredAppliance
    }
}
