namespace KitchenData
{
    /// <summary>
    /// Which entities an effect reaches. Each range is a component that the effect entity carries.
    /// </summary>
    public interface IEffectRange
    {
    }
}
