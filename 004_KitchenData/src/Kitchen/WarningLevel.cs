/*
 * Warning severities in the order Unknown, Safe, Warning, Error; Unknown is zero.
 */
namespace Kitchen
{
    public enum WarningLevel
    {
        Unknown,
        Safe,
        Warning,
        Error
    }
}
