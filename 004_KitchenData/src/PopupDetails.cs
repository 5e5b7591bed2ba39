/*
 * Title and description text for a popup; both are null by default.
 */
namespace KitchenData
{
    public struct PopupDetails
    {
        public string Title;

        public string Description;
    }
}
