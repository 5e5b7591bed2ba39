using Unity.Entities;

namespace Kitchen
{
    /// <summary>
    /// The base of the game's systems.
    /// </summary>
    public abstract class GenericSystemBase : SystemBase
    {
        TileManager tileManager;

        protected TileManager TileManager => tileManager ??= World.GetOrCreateSystem<TileManager>();
    }
}
