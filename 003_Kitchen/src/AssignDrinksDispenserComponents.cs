/*
 * Gives each drink dispenser that has no CDrinkProvider one, with a random drink whose parts each
 * run 1 to 5. Tea gets two or three parts and beer gets one. Additions are queued in a command
 * buffer and handed to Set after the loop.
 */
using Kitchen;
using KitchenData;
using Unity.Entities;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Kitchen;

public class AssignDrinksDispenserComponents : GameSystemBase
{
    protected override void OnUpdate()
    {
        EntityCommandBuffer ecb = EntityManager.CreateCommandBuffer();
        Entities.WithNone<CDrinkProvider>().ForEach((Entity entity, in CApplianceDrinkDispenser dispenser) =>
        {
            if (dispenser.DrinkType == DrinkType.Tea)
            {
                // Tea always has a second part and, half the time, a third.
                int parts = 2;
                if (Random.value < 0.5f)
                {
                    parts++;
                }

                // Int Random.Range excludes its upper bound, so each part is 1 to 5, and -1 marks
                // an absent part; for example, parts 2 gives (x, y, -1).
                ecb.AddComponent(entity, new CDrinkProvider
                {
                    Drink = DrinkData.Create(Random.Range(1, 6), (parts >= 2) ? Random.Range(1, 6) : -1,
                        (parts >= 3) ? Random.Range(1, 6) : -1),
                    IsVisible = dispenser.IsVisible
                });
            }

            // Other drink types get no provider, so they stay matched by WithNone on later
            // updates.
            if (dispenser.DrinkType == DrinkType.Beer)
            {
                ecb.AddComponent(entity, new CDrinkProvider
                {
                    Drink = DrinkData.Create(Random.Range(1, 6), -1, -1),
                    IsVisible = dispenser.IsVisible
                });
            }
        }).WithoutBurst().Run();
        Set(EntityManager, ecb);
    }
}
