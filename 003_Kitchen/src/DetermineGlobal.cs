/*
 * Adds every entity that has both CAppliesEffect and CEffectRangeGlobal to the CAffectedBy buffer
 * of each entity holding that buffer, working on the main thread over a snapshot of the query
 * taken each update.
 */
using KitchenData;
using Unity.Collections;
using Unity.Entities;
using Unity.Entities.UniversalDelegates;
using Unity.Profiling;

namespace Kitchen
{
	[UpdateInGroup(typeof(DetermineEffectsGroup))]
	public class DetermineGlobal : GameEffectSystemBase
	{
		EntityQuery EffectAppliers;
		
		protected override void Initialise()
		{
			base.Initialise();
			EffectAppliers = GetEntityQuery(new ComponentType[] { typeof(CAppliesEffect), typeof(CEffectRangeGlobal) });
		}

		protected override void OnUpdate()
		{
			NativeArray<Entity> appliers = EffectAppliers.ToEntityArray(Allocator.Temp);
			// Every global applier reaches every entity that can be affected.
			Entities.ForEach((ref DynamicBuffer<CAffectedBy> affected_by) =>
			{
				for (int i = 0; i < appliers.Length; i++)
					affected_by.Add(appliers[i]);
			}).Run();
			// The Temp array can be freed here because Run finishes synchronously before this
			// line.
			appliers.Dispose();
		}
	}
}
