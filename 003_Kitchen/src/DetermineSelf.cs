/*
 * Each entity with a CAffectedBy buffer and either CEffectRangeSelf or CEffectRangeTableSet adds
 * itself to that buffer, scheduled as a parallel job across the matching entities.
 */
using KitchenData;
using Unity.Collections;
using Unity.Entities;
using Unity.Entities.UniversalDelegates;
using Unity.Profiling;

namespace Kitchen
{
	[UpdateInGroup(typeof(DetermineEffectsGroup))]
	public class DetermineSelf : GameEffectSystemBase
	{
		protected override void OnUpdate()
		{
			Entities.WithAny<CEffectRangeSelf, CEffectRangeTableSet>().ForEach((Entity e, ref DynamicBuffer<CAffectedBy> affected_by) =>
			{
				affected_by.Add(e);
			}).ScheduleParallel();
		}
	}
}
