/*
 * Each frame, may set an appliance on fire while it holds an item being processed, unless it is
 * already burning or has CPreventUse. The chance is scaled by frame time.
 */
using Kitchen;
using KitchenData;
using Unity.Entities;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Kitchen;

public class CatchFireDuringProcess : GameSystemBase
{
    protected override void OnUpdate()
    {
        float dt = Time.DeltaTime;
        EntityCommandBuffer ecb = EntityManager.CreateCommandBuffer();
        Entities.WithAll<CAppliance>().WithNone<CPreventUse, CIsOnFire>().ForEach((Entity e, in CItemHolder holder, in CCatchFireDuringProcess catch_fire) =>
        {
            // Holders without an item in process are skipped.
            if (!EntityManager.RequireComponent(holder.HeldItem, out CItemUndergoingProcess process))
            {
                return;
            }
            // A configured Process of 0 matches any process.
            if (process.Process != catch_fire.Process && catch_fire.Process != 0)
            {
                return;
            }
            // For example, Probability 0.1 at dt 0.02 gives a 0.002 chance this frame.
            if (Random.value < dt * (process.IsBad ? catch_fire.BadProbability : catch_fire.Probability))
            {
                ecb.AddComponent<CIsOnFire>(e);
            }
        }).WithoutBurst().Run();
        Set(EntityManager, ecb);
    }
}
