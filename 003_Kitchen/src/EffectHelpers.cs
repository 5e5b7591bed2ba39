using KitchenData;
using Unity.Entities;

namespace Kitchen
{
    public static class EffectHelpers
    {
        /// <summary>
        /// What an entity that applies the effect carries: CAppliesEffect and the effect's range.
        /// </summary>
        public static void AddApplianceEffectComponents(EntityCommandBuffer ecb, Entity e, Effect effect)
        {
            ecb.AddComponent<CAppliesEffect>(e);
            if (effect.EffectRange != null)
                ecb.AddComponent(e, effect.EffectRange.GetType());
        }

        /// <summary>
        /// An attached effect collects, in CAffectedBy, the effects that reach it.
        /// </summary>
        public static void AddAttachedEffectComponents(EntityCommandBuffer ecb, Entity e, Effect effect)
        {
            ecb.AddComponent(e, typeof(CAffectedBy));
        }
    }
}
