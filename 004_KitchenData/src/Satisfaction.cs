/*
 * Three satisfaction outcomes; Partial is 0, so the default is Partial, not Correct.
 */
namespace KitchenData
{
    public enum Satisfaction
    {
        Partial,
        Impossible,
        Correct
    }
}
