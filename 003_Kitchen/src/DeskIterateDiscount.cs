/*
 * Rerolls the shop discount of each desk whose update flag is set. It picks one of the listed
 * percentages at random and schedules the next reroll, and larger discounts get shorter waits.
 */
namespace Kitchen
{
    using KitchenMods;
    using Unity.Entities;
    using UnityEngine;
    using Unity.Collections;

    public class DeskIterateDiscount : GameSystemBase
    {
        /// <summary>
        /// Entries are percentages, and the reroll picks each of the 11 with equal chance.
        /// </summary>
        public readonly float[] Discounts = new float[]
        {
            1,
            2,
            3,
            4,
            5,
            6,
            7,
            8,
            9,
            10,
            20
        };

        protected override void OnUpdate()
        {
            float time = UnityEngine.Time.time;
            Entities
                .ForEach((Entity e, ref CApplianceDeskIterate desk, ref CGrantsShopDiscount discount) => {
                    if (desk.RequestUpdate)
                    {
                        // Clearing the flag makes this a single reroll per request, until
                        // DetermineDeskUpdates sets the flag again.
                        desk.RequestUpdate = false;

                        int index = UnityEngine.Random.Range(0, Discounts.Length);

                        discount.Amount = Discounts[index] /  100f;
                        // A higher index gives a bigger discount and a shorter wait: index 0 (1%)
                        // averages 15 seconds, and index 10 (20%) averages 5.
                        desk.AverageTime = 15 - index;
                        // The delay is 75% to 125% of the average, so an average of 15 gives a
                        // delay between 11.25 and 18.75 seconds.
                        desk.NextUpdateTime = time + (0.75f + 0.5f * UnityEngine.Random.value) * desk.AverageTime;
                    }
                })
                .WithoutBurst()
                .Run();
        }
    }
}
