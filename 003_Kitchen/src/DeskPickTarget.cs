/*
 * Each desk with a CDeskTarget periodically rescans nearby tiles for a blueprint store in its own
 * room that meets its requirements, and it keeps the first match. The scan starts at a random
 * neighbour, so when several neighbours qualify the same one does not always win. Between rescans
 * the chosen target is kept as is. DurationRequiresDeskTarget reads the result and locks the
 * desk's duration while no target is set.
 */
namespace Kitchen
{
    using System;
    using KitchenData;
    using KitchenMods;
    using Unity.Entities;
    using Kitchen.Layouts;
    using UnityEngine;
    using Unity.Mathematics;

    public class DeskPickTarget : GameSystemBase
    {
        /// <summary>
        /// Returns true only if the entity holds an in-use CBlueprintStore that passes every
        /// enabled requirement, and any occupant without a store is rejected.
        /// </summary>
        bool MeetsConditions(Entity ent, CDeskTarget conditions, bool needs_enchant = false)
        {
            if (!Require(ent, out CBlueprintStore store))
                return false;

            if (!store.InUse)
                return false;

            if (needs_enchant)
            {
                // An upgraded store can't be enchanted, so it is excluded, and appliance data that
                // fails to load also rejects the store.
                if (store.HasBeenUpgraded)
                    return false;
                
                if (!Data.TryGet(store.ApplianceID, out Appliance appliance, warn_if_fail: false))
                    return false;

                if (!appliance.HasEnchantments)
                    return false;
            }

            if (conditions.RequireMakeFree)
            {
                // A store priced at 1 or less has nothing left to discount, so it can't be made
                // free.
                if (store.Price <= 1)
                    return false;

                if (store.HasBeenMadeFree)
                    return false;
            }

            if (conditions.RequireCopyable)
            {

                if (store.HasBeenCopied)
                    return false;

                // Copies of copies are excluded, as are stores already copied.
                if (Has<CBlueprintStoreOriginalIsCopy>(ent))
                    return false;
            }

            if (conditions.RequireUpgrade)
            {
                if (store.HasBeenUpgraded)
                    return false;

                if (!Data.TryGet(store.ApplianceID, out Appliance appliance, warn_if_fail: false))
                    return false;

                if (!appliance.HasUpgrades)
                    return false;
            }
            return true;
        }

        protected override void OnUpdate()
        {
            float time = UnityEngine.Time.time;
            Entities
                .ForEach((Entity e, ref CDeskTarget target, in CPosition pos) =>
                {

                    // The enchantment requirement comes from a separate marker component rather
                    // than from the CDeskTarget flags.
                    bool needs_enchant = Has<CDeskRequiresEnchantment>(e);

                    if (target.NextTarget < time)
                    {

                        // The old target is cleared before scanning, so the desk ends up with no
                        // target when no neighbour qualifies.
                        target.Target = default;
                        target.NextTarget = time + target.RetargetTime;

                        int room = TileManager.GetRoom((IntVector3)pos);
                        // With a random offset, the first neighbour checked changes on each
                        // rescan.
                        int offset = UnityEngine.Random.Range(0, LayoutHelpers.AllNearby.Count);
                        for (int i = 0; i < LayoutHelpers.AllNearby.Count; i++)
                        {
                            // The modulo wraps the index, so every nearby position is still
                            // visited exactly once; for example, with 8 positions and offset 5,
                            // the scan checks 5, 6, 7, 0, 1, …
                            LayoutPosition dir = LayoutHelpers.AllNearby[(i + offset) % LayoutHelpers.AllNearby.Count];

                            Entity occupant = TileManager.GetOccupant((IntVector3)(pos.Position + (Vector3)dir), OccupancyLayer.Default);

                            int occ_room = TileManager.GetRoom((IntVector3)(pos.Position + (Vector3)dir));

                            // Stores across a wall, in a different room, are ignored even when
                            // they are adjacent.
                            if (room != occ_room)
                                continue;

                            if (MeetsConditions(occupant, target, needs_enchant))
                            {
                                target.Target = occupant;
                                // Returning leaves the lambda for this desk only, which stops the
                                // scan at the first match.
                                return;
                            }
                        }
                    }
                })
                .WithoutBurst()
                .Run();

        }
    }
}
