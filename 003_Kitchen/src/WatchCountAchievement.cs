using Unity.Entities;

namespace Kitchen
{
    /// <summary>
    /// Unlocks once the query counts RequiredCount entities, and remembers that it is satisfied.
    /// </summary>
    public abstract class WatchCountAchievement<T> : AchievementManager<T> where T : struct, IComponentData, IAchievementSatisfied
    {
        EntityQuery Query;

        protected abstract EntityQuery GetQuery();

        protected abstract int RequiredCount { get; }

        protected override void Initialise()
        {
            base.Initialise();
            Query = GetQuery();
        }

        protected override void HandleUpdate(ref T data)
        {
            if (data.IsSatisfied || Query.CalculateEntityCount() < RequiredCount)
                return;
            data.IsSatisfied = true;
            Unlock();
        }
    }
}
