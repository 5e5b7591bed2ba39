namespace KitchenData
{
    /// <summary>
    /// When an effect applies.
    /// </summary>
    public interface IEffectCondition
    {
    }
}
