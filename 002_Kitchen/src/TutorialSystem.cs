namespace Kitchen
{
    /// <summary>
    /// The base of the systems that run the tutorial.
    /// </summary>
    public abstract class TutorialSystem : GameSystemBase
    {
    }
}
