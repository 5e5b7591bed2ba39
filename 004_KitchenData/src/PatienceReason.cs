/*
 * Reasons tied to patience, numbered 0 to 9; the last four are queue variants, 6 to 9.
 */
namespace KitchenData
{
    public enum PatienceReason
    {
        Thinking,
        Eating,
        Seating,
        Service,
        WaitForFood,
        GetFoodDelivered,
        Queue,
        QueueInDarkness,
        QueueInRain,
        QueueInSnow
    }
}
