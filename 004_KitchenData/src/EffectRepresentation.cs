namespace KitchenData
{
    /// <summary>
    /// How an effect is shown to the player.
    /// </summary>
    public class EffectRepresentation
    {
    }
}
