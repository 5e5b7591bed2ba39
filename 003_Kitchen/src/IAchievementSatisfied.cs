/*
 * Interface exposing one readable and writable bool property, IsSatisfied.
 */
namespace Kitchen
{
    public interface IAchievementSatisfied
    {
        bool IsSatisfied { get; set; }
    }
}
