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
        EntityCommandBuffer ecb = base.EntityManager.CreateCommandBuffer();
        // Only dispensers still lacking CDrinkProvider match, so each is given a drink once.
        Entities.WithNone<CDrinkProvider>().ForEach((Entity entity, in CApplianceDrinkDispenser drink_type) =>
        {
            if (drink_type.DrinkType == DrinkType.Tea)
            {
                // num always reaches 2 and sometimes 3, so tea always gets a second ingredient and
                // a third half the time.
                int num = 1;
                num++;
                if (Random.value < 0.5f)
                {
                    num++;
                }

                // Integer Random.Range excludes its upper bound, so each ingredient is 1 to 5; -1
                // leaves a slot empty.
                ecb.AddComponent(entity, new CDrinkProvider
                {
                    Drink = DrinkData.Create(Random.Range(1, 6), (num >= 2) ? Random.Range(1, 6) : -1,
                        (num >= 3) ? Random.Range(1, 6) : -1),
                    IsVisible = drink_type.IsVisible
                });
            }

            if (drink_type.DrinkType == DrinkType.Beer)
            {
                ecb.AddComponent(entity, new CDrinkProvider
                {
                    Drink = DrinkData.Create(Random.Range(1, 6), -1, -1),
                    IsVisible = drink_type.IsVisible
                });
            }
        }).WithoutBurst().Run();
        base.Set(EntityManager, ecb);
    }
}
