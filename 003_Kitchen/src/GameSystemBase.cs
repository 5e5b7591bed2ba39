using KitchenData;
using Unity.Entities;

namespace Kitchen
{
    /// <summary>
    /// The base of the systems that play the game: helpers to read entities and the game data.
    /// </summary>
    public abstract class GameSystemBase : GenericSystemBase
    {
        protected GameData Data => GameData.Main;

        /// <summary>
        /// The game clock, which AdvanceTime keeps.
        /// </summary>
        protected STime Time => GetSingleton<STime>();

        protected override void OnCreate()
        {
            base.OnCreate();
            Initialise();
        }

        /// <summary>
        /// Runs once, when the system is created.
        /// </summary>
        protected virtual void Initialise()
        {
        }

        protected GameData GetKitchenData() => GameData.Main;

        protected bool Has<T>(Entity e) where T : struct => HasComponent<T>(e);

        /// <summary>
        /// Whether the singleton exists.
        /// </summary>
        protected bool Has<T>() where T : struct, IComponentData => HasSingleton<T>();

        protected bool Require<T>(Entity e, out T component) where T : struct, IComponentData =>
            EntityManager.RequireComponent(e, out component);

        protected bool RequireBuffer<T>(Entity e, out DynamicBuffer<T> buffer) where T : struct, IBufferElementData
        {
            bool has = HasComponent<T>(e);
            buffer = has ? EntityManager.GetBuffer<T>(e) : default;
            return has;
        }

        /// <summary>
        /// Applies the changes queued in the command buffer.
        /// </summary>
        protected void Set(EntityManager entity_manager, EntityCommandBuffer ecb)
        {
            ecb.Playback(entity_manager);
            ecb.Dispose();
        }
    }
}
