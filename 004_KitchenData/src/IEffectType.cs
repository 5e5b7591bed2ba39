namespace KitchenData
{
    /// <summary>
    /// What an effect does to what it reaches.
    /// </summary>
    public interface IEffectType
    {
    }
}
