namespace Kitchen
{
    /// <summary>
    /// The base of the systems that work out which effects reach which entities.
    /// </summary>
    public abstract class GameEffectSystemBase : GameSystemBase
    {
    }
}
