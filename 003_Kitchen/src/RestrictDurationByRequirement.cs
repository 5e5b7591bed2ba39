/*
 * Locks timed entities whose requirement cannot be met: late in the day for those needing time
 * before closing, or when no scheduled customers exist for those needing them. Locks are only ever
 * added.
 */
using Unity.Jobs;
using Unity.Entities;
using Kitchen.Layouts;

namespace Kitchen
{
    [UpdateInGroup(typeof(DurationLocks))]
    public class RestrictDurationByRequirement : GameSystemBase
    {
        EntityQuery ScheduledCustomers;
        protected override void Initialise()
        {
            base.Initialise();
            ScheduledCustomers = GetEntityQuery(
                typeof(CScheduledCustomer));
            RequireForUpdate(GetEntityQuery(
                    typeof(CTakesDuration),
                    typeof(CDurationRequirement)));
        }
        protected override void OnUpdate()
        {
            STime time      = Time;
            // Counted once on the main thread and captured by value, so the parallel job never
            // touches the query.
            bool no_scheduled_customers = ScheduledCustomers.CalculateEntityCount() == 0;
            Dependency = Entities.ForEach((Entity e, ref CTakesDuration duration, in CDurationRequirement requirement) =>
            {
                if (requirement.NeedsBeforeClosing)
                    duration.IsLocked = duration.IsLocked || time.TimeOfDay >= 0.99f;
                if (requirement.NeedsScheduledCustomers)
                    duration.IsLocked = duration.IsLocked || no_scheduled_customers;
            }).ScheduleParallel(Dependency);
        }
    }
}
