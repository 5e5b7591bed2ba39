/*
 * Wraps every player that has left a fixed rectangular play area to just inside the opposite edge,
 * then sets ForceSnap on its position; flagged players are skipped.
 */
using System;
using UnityEngine;
using Kitchen;
using Unity.Mathematics;
using Unity.Entities;

namespace Kitchen
{
    public class LoopPlayersOutOfBounds : TutorialSystem
    {
        protected override void OnUpdate()
        {
            // Centre (-7,0,0) and size (13,2,10) give x from -13.5 to -0.5, y from -1 to 1 and z
            // from -5 to 5.
            Bounds bounds = new Bounds(Vector3.left * 7, new Vector3(13, 2, 10));
            Entities.ForEach((Entity e, ref CPosition pos, in CPlayer player) =>
            {
                if (bounds.Contains(pos) || pos.ForceSnap) return;
                
                // Each wrap lands 0.1 inside the opposite edge and sets height to 0, e.g. x = 0
                // exceeds -0.5 and becomes -13.4.
                if (pos.Position.x > bounds.max.x) {
                    pos.Position = new Vector3(bounds.min.x + 0.1f, 0, pos.Position.z);
                }
                if (pos.Position.x < bounds.min.x) {
                    pos.Position = new Vector3(bounds.max.x - 0.1f, 0, pos.Position.z);
                }
                if (pos.Position.z > bounds.max.z) {
                    pos.Position = new Vector3(pos.Position.x, 0, bounds.min.z + 0.1f);
                }
                if (pos.Position.z < bounds.min.z) {
                    pos.Position = new Vector3(pos.Position.x, 0, bounds.max.z - 0.1f);
                }
                // Also reached when only height is out of range, so that player is flagged without
                // moving.
                pos.ForceSnap = true;
            }).Run();
        }
    }
}
