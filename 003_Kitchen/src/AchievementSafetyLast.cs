/*
 * Unlocks the SAFETY_LAST achievement when any player wearing Crocs holds the sharp knife as their
 * current tool. The flag is set inside the entity loop and Unlock is called once afterwards.
 */
using Controllers;
using KitchenData;
using Unity.Entities;

namespace Kitchen
{
    public class AchievementSafetyLast : AchievementManager
    {
        protected override string Identifier => "SAFETY_LAST";

        protected override void HandleUpdate()
        {
            var isAchieved = false;
            // Without Burst, the lambda can write the captured isAchieved local.
            Entities.WithAll<CPlayer, CToolUser, CPlayerCosmetics>().ForEach((Entity e, in CToolUser tool_user, in CPlayerCosmetics cosmetics) =>
            {
                // Once one matching player is found, the remaining players are skipped.
                if (isAchieved) 
                    return;
                
                if(cosmetics.Shoe != PlayerShoe.Crocs)
                    return;

                // Players whose current tool yields no CItem are skipped.
                if (!Require(tool_user.CurrentTool, out CItem item)) 
                    return;

                if (item != AssetReference.SharpKnife) 
                    return;

                isAchieved = true;

            }).WithoutBurst().Run();

            if (isAchieved)
                Unlock();
        }
    }
}
