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
			// Requires both components, so effect appliers with any other range are left out.
			EffectAppliers = GetEntityQuery(new ComponentType[] { typeof(CAppliesEffect), typeof(CEffectRangeGlobal) });
		}
	}
}
