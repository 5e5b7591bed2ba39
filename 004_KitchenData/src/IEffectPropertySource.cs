/*
 * Bundles an effect's range, condition and type objects with an EffectRepresentation of it, all
 * read-only.
 */
namespace KitchenData
{
    public interface IEffectPropertySource
    {
        IEffectRange EffectRange { get; }

        IEffectCondition EffectCondition { get; }

        IEffectType EffectType { get; }

        EffectRepresentation EffectInformation { get; }
    }
}
