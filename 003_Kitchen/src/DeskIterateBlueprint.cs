/*
 * Rerolls the extra blueprint granted by customer desks that have requested an update. Each pass
 * first checks every desk for an iterate change factor above 0.01 and snapshots the shop builder
 * options. For each flagged desk it then picks a random start and walks the options in a cycle
 * until one suits a desk, grants that appliance, and schedules the next update.
 */
using Kitchen.ShopBuilder;
using Unity.Collections;
using Unity.Entities;
using UnityEngine;

namespace Kitchen;

public class DeskIterateBlueprint : GameSystemBase
{
    private EntityQuery Query;
    
    public EntityQuery Options;
    
    protected override void Initialise()
    {
        base.Initialise();
        
        Options = GetEntityQuery(typeof(CShopBuilderOption));
    }

    protected override void OnUpdate()
    {
        var has_desk_nerfs = false;

        var deskIterates = GetEntityQuery(typeof(CCustomerDesk), typeof(CApplianceIterate))
            .ToComponentDataArray<CApplianceIterate>(Allocator.Temp);
        foreach (var iterate in deskIterates)
            has_desk_nerfs = has_desk_nerfs || iterate.ChangeFactor > 0.01f;
        deskIterates.Dispose();

        var shopBuilderOptions = Options.ToComponentDataArray<CShopBuilderOption>(Allocator.Temp);

        var time = GetSingleton<STime>();

        Entities
            .WithStoreEntityQueryInField(ref Query)
            .ForEach((Entity e, ref CApplianceDeskIterate desk, ref CGrantsExtraBlueprint bp) =>
            {
                if (!desk.RequestUpdate)
                    return;

                // Cleared before the search, so a desk that finds no suitable option is not
                // retried until it is requested again.
                desk.RequestUpdate = false;

                var startingIndex = Random.Range(0, shopBuilderOptions.Length);
                CShopBuilderOption option = new();

                for (var i = 0; i < shopBuilderOptions.Length; i++)
                {
                    // With 5 options and start 3, indices visit 3, 4, 0, 1, 2, so each option is
                    // tried once from a random point.
                    var subIndex = (i + startingIndex + shopBuilderOptions.Length) % shopBuilderOptions.Length;
                    option = shopBuilderOptions[subIndex];
                    if (option.IsSuitableForDesk())
                        break;
                }
                // With no options, or none suitable for a desk, nothing is granted.
                if (option.Appliance == default || !option.IsSuitableForDesk())
                    return;

                bp.ID = option.Appliance;
                bp.CanBeDuplicated = true;

                var averageTime = has_desk_nerfs ? 
                    Random.Range(0.1f, 3f) : 
                    Random.Range(0.75f, 1.25f);

                // Overwrites any stored average with 10, so the delay is 1 to 30 with nerfs and
                // 7.5 to 12.5 without.
                desk.AverageTime = 10;

                var delay = averageTime * desk.AverageTime;
                    
                // Dividing by DayLength turns the delay into the time-of-day scale; for example,
                // 10 over a day length of 100 adds 0.1.
                desk.NextUpdateTime = time.TimeOfDayUnbounded + (delay / time.DayLength);
            })
            .WithoutBurst()
            .Run();
    }
}
