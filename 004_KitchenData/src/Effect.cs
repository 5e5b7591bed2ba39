namespace KitchenData
{
    /// <summary>
    /// An effect that appliances and attached items apply to what is within their range.
    /// </summary>
    public class Effect : GameDataObject, IEffectPropertySource
    {
        public IEffectRange EffectRange { get; set; }

        public IEffectCondition EffectCondition { get; set; }

        public IEffectType EffectType { get; set; }

        public EffectRepresentation EffectInformation { get; set; }
    }
}
