/*
 * Forces the lock flag on every timed entity holding CLockDuration, in chunks where that component
 * changed, and waits for the job before returning.
 */
using Unity.Entities;

namespace Kitchen
{
    public class RestrictDuration : GameSystemBase
    {
        protected override void OnUpdate()
        {
            Entities
                .WithChangeFilter<CLockDuration>()
                .ForEach(
                    (Entity e, ref CTakesDuration dur, in CLockDuration locked) => dur.IsLocked = true)
                .ScheduleParallel(Dependency).Complete();
        }
    }
}
