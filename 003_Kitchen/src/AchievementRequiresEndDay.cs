/*
 * Achievements built on this class collect progress in a component of type T during the day. That
 * progress is only judged and cleared at night.
 */
using Kitchen.Layouts;
using Unity.Entities;

namespace Kitchen
{
    /// <summary>
    /// Nighttime is when we're able to process achievements.
    /// </summary>
    public abstract class AchievementRequiresEndDay<T> : AchievementManager<T> where T : struct, IComponentData
    {
        protected override void HandleUpdate(ref T data)
        {
            // At night the data is reset whether or not it was satisfied, so each day starts from
            // fresh progress and Check is skipped.
            if (Has<SIsNightTime>())
            {
                if (IsSatisfied(data))
                {
                    Unlock();
                    Reset(ref data);
                }
                else
                {
                    Reset(ref data);
                }

                return;
            }

            // During the day, the subclass updates its progress here.
            Check(ref data);
        }

        protected abstract bool IsSatisfied(T data);

        protected abstract void Reset(ref T data);
        
        protected abstract void Check(ref T data);
    }
}
