using Unity.Entities;

namespace Kitchen
{
    /// <summary>
    /// Empties what the Determine systems fill, so each frame works the effects out afresh.
    /// </summary>
    [UpdateInGroup(typeof(EffectsGroup))]
    [UpdateBefore(typeof(DetermineEffectsGroup))]
    public class ResetEffects : GameEffectSystemBase
    {
        protected override void OnUpdate()
        {
            Entities.ForEach((ref DynamicBuffer<CAffectedBy> affected_by) => affected_by.Clear()).Run();
        }
    }
}
