using System;
using Unity.Entities;

namespace Kitchen
{
    /// <summary>
    /// Keeps the game clock: creates STime and, first thing each frame, advances it by the
    /// engine's frame time.
    /// </summary>
    [UpdateInGroup(typeof(SimulationSystemGroup), OrderFirst = true)]
    public class AdvanceTime : GenericSystemBase
    {
        const float DayLength = 100f;

        protected override void OnCreate()
        {
            base.OnCreate();
            EntityManager.AddComponentData(EntityManager.CreateEntity(), new STime { DayLength = DayLength });
        }

        protected override void OnUpdate()
        {
            STime time = GetSingleton<STime>();
            time.DeltaTime = UnityEngine.Time.deltaTime;
            time.TimeOfDayUnbounded += time.DeltaTime / time.DayLength;
            time.TimeOfDay = Math.Min(time.TimeOfDayUnbounded, 1f);
            SetSingleton(time);
        }
    }
}
