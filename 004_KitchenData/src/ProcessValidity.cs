/*
 * Three process validity modes; Generic is 0 and so the default.
 */
namespace KitchenData
{
    public enum ProcessValidity
    {
        Generic,
        DoesNotRegister,
        OnlyForRegistration
    }
}
