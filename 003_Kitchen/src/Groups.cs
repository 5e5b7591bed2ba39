using Unity.Entities;

namespace Kitchen
{
    /// <summary>
    /// Makes attached effects, resets what was worked out last frame, then works it out again.
    /// </summary>
    public class EffectsGroup : ComponentSystemGroup
    {
    }

    [UpdateInGroup(typeof(EffectsGroup))]
    public class DetermineEffectsGroup : ComponentSystemGroup
    {
    }

    /// <summary>
    /// Systems that lock durations (CTakesDuration.IsLocked).
    /// </summary>
    public class DurationLocks : ComponentSystemGroup
    {
    }

    /// <summary>
    /// Systems that update the layout's occupancy and act on it, first in the frame so that the
    /// systems after it read the current occupancy.
    /// </summary>
    [UpdateInGroup(typeof(SimulationSystemGroup), OrderFirst = true)]
    public class GameTransitionsCreateGroup : ComponentSystemGroup
    {
    }
}
