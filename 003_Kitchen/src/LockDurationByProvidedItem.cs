/*
 * Locks each timed item provider whose stock or item fails its provider requirement, keeping any
 * existing lock; the system runs only while such entities exist.
 */
using Unity.Entities;
using Unity.Jobs;
using Unity.Mathematics;
using UnityEngine;

namespace Kitchen
{
    [UpdateInGroup(typeof(DurationLocks))]
    public class LockDurationByProvidedItem : GameSystemBase
    {
        protected override void Initialise()
        {
            base.Initialise();
            RequireForUpdate(GetEntityQuery(
                    typeof(CTakesDuration),
                    typeof(CItemProvider),
                    typeof(CDurationRequiresProvider)));
        }
        protected override void OnUpdate()
        {
            Dependency = Entities.ForEach((Entity e, ref CTakesDuration duration, in CItemProvider provider, in CDurationRequiresProvider requires) =>
            {
                // Since && binds tighter than ||, the stock test applies only when Maximum is
                // nonzero, while an item mismatch locks on its own.
                duration.IsLocked = duration.IsLocked ||
                    provider.Maximum != 0 && provider.Available < requires.MinimumItems ||
                    provider.ProvidedItem != requires.RequiredItem;
            }).ScheduleParallel(Dependency);
        }
    }
}
