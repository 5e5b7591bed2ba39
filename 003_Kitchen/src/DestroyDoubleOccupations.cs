/*
 * Destroys place-over entities that hold a tile position but are not the TileManager's
 * default-layer occupant for it, running after TileManager.
 */
using KitchenData;
using Unity.Collections;
using Unity.Entities;
using UnityEngine;

namespace Kitchen;

[UpdateInGroup(typeof(GameTransitionsCreateGroup))]
[UpdateAfter(typeof(TileManager))]
public class DestroyDoubleOccupations : GenericSystemBase
{
    protected override void OnUpdate()
    {
        var ecb = new EntityCommandBuffer(Allocator.TempJob, PlaybackPolicy.SinglePlayback);
        
        Entities
            .WithAll<CAllowPlacingOver>()
            .WithNone<CDoesNotOccupy>()
            .ForEach((Entity e, in CPosition pos) =>
            {
                if(TileManager.GetOccupant(pos.Position, OccupancyLayer.Default) != e)
                    ecb.DestroyEntity(e);
                    
            })
            .WithoutBurst()
            .Run();
        
        // Destruction is buffered and played back only after the loop, so the query is not changed
        // while it is being iterated.
        ecb.Playback(EntityManager);
        ecb.Dispose();
    }
}
