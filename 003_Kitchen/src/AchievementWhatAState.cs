/*
 * Gives WatchCountAchievement a query over CMess entities and a required count of 10 for
 * WHAT_A_STATE. SState holds the satisfied flag that the base class works with.
 */
using Unity.Entities;

namespace Kitchen
{
    public class AchievementWhatAState : WatchCountAchievement<AchievementWhatAState.SState>
    {
        protected override string Identifier => "WHAT_A_STATE";

        protected override EntityQuery GetQuery()
        {
            return GetEntityQuery(typeof(CMess));
        }

        protected override int RequiredCount => 10;

        public struct SState : IComponentData, IAchievementSatisfied
        {
            public bool IsSatisfied { get; set; }
        }
    }
}
