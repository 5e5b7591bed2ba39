/*
 * Unlocks the OH_NO achievement when a seated group, one that has a CPatience component, sits at a
 * table where any chair is on fire. Each update scans every occupied table place and calls Unlock
 * at most once.
 */
using Controllers;
using Kitchen.Layouts;
using Unity.Entities;

namespace Kitchen
{
    public class AchievementOhNo : AchievementManager
    {
        protected override string Identifier => "OH_NO";

        protected override void HandleUpdate()
        {
            bool is_achieved = false;
            // This runs without Burst on the main thread so that the lambda can set the captured
            // is_achieved local.
            Entities.WithAll<CTablePlace, COccupiedByGroup>().ForEach((Entity e, in DynamicBuffer<CTablePlace> places, in COccupiedByGroup group) 
                =>
            {
                // I know you're lazy, so just make sure the player is sitting.
                if (!HasComponent<CPatience>(@group))
                    return;
                    
                // One burning chair at the table is enough to set the flag.
                for (int i = 0; i < places.Length; i++)
                {
                    var place = places[i];
                    if(HasComponent<CIsOnFire>(place.Chair))
                        is_achieved = true;
                }
            }).WithoutBurst().Run();
            
            if(is_achieved)
                Unlock();
        }
    }
}
