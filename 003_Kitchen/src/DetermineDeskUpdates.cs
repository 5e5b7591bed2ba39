/*
 * Flags each unlocked desk whose scheduled reroll time has passed, so that DeskIterateDiscount
 * picks a new discount for it, while locked desks keep their current discount.
 */
namespace Kitchen
{
    using KitchenMods;
    using Unity.Entities;
    using UnityEngine;
    using Unity.Collections;

    public class DetermineDeskUpdates : GameSystemBase
    {

        protected override void OnUpdate()
        {
            float time = UnityEngine.Time.time;
            Entities
                .ForEach((Entity e, ref CApplianceDeskIterate desk) => {

                    if (desk.IsLocked)
                        return;

                    // The flag stays set until DeskIterateDiscount consumes it.
                    if  (desk.NextUpdateTime < time)
                        desk.RequestUpdate = true;

                }).WithoutBurst().Run();
        }
    }
}
