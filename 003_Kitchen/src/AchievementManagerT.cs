using Unity.Entities;

namespace Kitchen
{
    /// <summary>
    /// An achievement that keeps its progress, T, as a singleton in the world between updates.
    /// </summary>
    public abstract class AchievementManager<T> : AchievementManager where T : struct, IComponentData
    {
        protected override void Initialise()
        {
            base.Initialise();
            if (!Has<T>())
                EntityManager.CreateEntity(typeof(T));
        }

        protected sealed override void HandleUpdate()
        {
            T data = GetSingleton<T>();
            HandleUpdate(ref data);
            SetSingleton(data);
        }

        protected abstract void HandleUpdate(ref T data);
    }
}
