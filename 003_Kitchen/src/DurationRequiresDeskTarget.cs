/*
 * Runs in the DurationLocks group and locks the duration of each desk marked with
 * CDurationRequiresDeskTarget while DeskPickTarget has found no target for it.
 */
namespace Kitchen
{
    using KitchenData;
    using KitchenMods;
    using Unity.Entities;
    using Kitchen.Layouts;
    using UnityEngine;
    using Unity.Mathematics;
    using Unity.Collections;

    [UpdateInGroup(typeof(DurationLocks))]
    public class DurationRequiresDeskTarget : GameSystemBase
    {
        protected override void OnUpdate()
        {
            Entities
                .WithAll<CDurationRequiresDeskTarget>()
                .ForEach((Entity e, ref CTakesDuration duration, in CDeskTarget target) => {

                    // This system only ever sets the lock, so having a target does not unlock the
                    // duration here.
                    if (target.Target == default)
                        duration.IsLocked = true;

                })
                .WithoutBurst()
                .Run();

        }
    }
}
