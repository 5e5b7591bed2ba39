/*
 * Clears broken-state links. If the linked sub-entity lacks CBrokenEntity, the owner loses
 * CIsBroken and the link. If the owner lacks CIsBroken, the link is dropped and a sub-entity
 * carrying CFire is destroyed. Changes are queued and handed to Set after the loop.
 */
using Kitchen;
using Unity.Entities;
using UnityEngine;

namespace Kitchen;

public class CleanBroken : GameSystemBase
{
    protected override void Initialise()
    {
        base.Initialise();
        // Updates run only while some entity holds a link.
        RequireForUpdate(GetEntityQuery(typeof(CHasBrokenSubEntity)));
    }
    
    protected override void OnUpdate()
    {
        EntityCommandBuffer commandBuffer = EntityManager.CreateCommandBuffer();
        Entities.ForEach(
            (Entity e, in CHasBrokenSubEntity broken) =>
            {
                // Here broken converts implicitly to its Entity.
                if (!EntityManager.HasComponent<CBrokenEntity>(broken))
                {
                    commandBuffer.RemoveComponent<CIsBroken>(e);
                    commandBuffer.RemoveComponent<CHasBrokenSubEntity>(e);
                }

                // This reads live state, so removals queued just above are not seen until a later
                // update.
                if (!EntityManager.HasComponent<CIsBroken>(e))
                {
                    if (EntityManager.HasComponent<CFire>(broken))
                    {
                        commandBuffer.DestroyEntity(broken);
                    }
                    commandBuffer.RemoveComponent<CHasBrokenSubEntity>(e);
                }
            }).Run();
        Set(EntityManager, commandBuffer);
    }
}
