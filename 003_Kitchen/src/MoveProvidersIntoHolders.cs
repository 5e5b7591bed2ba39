/*
 * Refills empty holders from the provider on the same entity when that provider auto-places,
 * creating a new item entity of the provided type.
 */
using Unity.Entities;

namespace Kitchen;

public class MoveProvidersIntoHolders : GameSystemBase
{
    protected override void OnUpdate()
    {     
        var ctx = new EntityContext(EntityManager);

        Entities
            .WithAll<CItemHolder, CItemProvider>()
            .ForEach((Entity e, in CItemHolder holder, ref CItemProvider provider) =>
            {
                if (!provider.AutoPlaceOnHolder)
                    return;

                if (holder.HeldItem != default)
                    return;
                
                // A Maximum of zero means unlimited: items are created without drawing Available
                // down.
                if (provider.Maximum > 0 && provider.Available == 0)
                    return;
                    
                var itemEntity = ctx.CreateItem(provider.ProvidedItem);
                ctx.UpdateHolder(itemEntity, e);

                if (provider.Maximum > 0)
                    provider.Available--;
            })
            .WithoutBurst()
            .WithStructuralChanges()
            .Run();
    }
}
