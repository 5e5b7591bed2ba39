using Unity.Entities;

namespace Kitchen;

/// <summary>
/// The game clock. TimeOfDay runs from 0 to 1 over a day of DayLength seconds; TimeOfDayUnbounded
/// does not stop at 1.
/// </summary>
public struct STime : IComponentData
{
    public float TimeOfDay;
    public float TimeOfDayUnbounded;
    public float DayLength;
    public float DeltaTime;
}
