/*
 * Returns an item from a holder into the provider on the same entity when that provider
 * auto-grabs. Only a known item is accepted, and only if it matches the provided item, or if the
 * provider is dynamic and empty and the item's storage flags cover the provider's. A capped
 * provider that is already full refuses the item. The held item is destroyed through a command
 * buffer that plays back after the loop.
 */
using Kitchen.Layouts;
using KitchenData;
using Unity.Collections;
using Unity.Entities;
using UnityEngine;

namespace Kitchen;

public class MoveHoldersIntoProviders : GameSystemBase
{
    protected override void OnUpdate()
    {
        var ecb = new EntityCommandBuffer(Allocator.TempJob, PlaybackPolicy.SinglePlayback);

        var data = GetKitchenData();

        Entities
            .WithAll<CItemHolder, CItemProvider>()
            .ForEach((Entity e, ref CItemHolder holder, ref CItemProvider provider) =>
            {
                if (!provider.AutoGrabFromHolder)
                    return;
                
                if (holder.HeldItem == default)
                    return;
                
                var heldItem = GetComponentDataFromEntity<CItem>(true)[holder.HeldItem];
                
                if (!data.TryGet<Item>(heldItem.ID, out Item item, true))
                    return;
                
                var hasDynamicProvider = GetComponentDataFromEntity<CDynamicItemProvider>(true).HasComponent(e);

                if (provider.PreventReturns)
                    return;
                
                // A mismatched item gets through only to an empty dynamic provider, which then
                // takes on the new item type.
                if (provider.ProvidedItem != item.ID && (!hasDynamicProvider || provider.Available != 0))
                    return;

                if (provider.Maximum > 0 && provider.Available == provider.Maximum)
                    return;

                if (provider.Available == 0 && hasDynamicProvider)
                {
                    if (item is ItemGroup)
                        return;

                    var itemStorageFlags = item.ItemStorageFlags;
                    var providerStorageFlags = GetComponentDataFromEntity<CDynamicItemProvider>(true)[e].StorageFlags;

                    // HasFlag needs every bit of the provider's flags to be set on the item.
                    if (!itemStorageFlags.HasFlag(providerStorageFlags))
                        return;
                }
                
                ecb.DestroyEntity(holder.HeldItem);
                holder.HeldItem = default;

                // Uncapped providers (Maximum 0) take in the item without counting it or changing
                // their item type.
                if (provider.Maximum > 0)
                {
                    provider.Available++;
                    provider.SetAsItem(item.ID);
                }
            })
            .WithoutBurst()
            .Run();
        
        ecb.Playback(EntityManager);
        ecb.Dispose();
    }
}
