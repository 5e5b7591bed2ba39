using System.Collections.Generic;

namespace Kitchen
{
    /// <summary>
    /// Checks one achievement each update, in HandleUpdate.
    /// </summary>
    public abstract class AchievementManager : GameSystemBase
    {
        /// <summary>
        /// The identifiers of the achievements unlocked so far.
        /// </summary>
        public static readonly HashSet<string> Unlocked = new HashSet<string>();

        protected abstract string Identifier { get; }

        protected abstract void HandleUpdate();

        protected override void OnUpdate()
        {
            HandleUpdate();
        }

        /// <summary>
        /// Records the achievement; unlocking it again changes nothing.
        /// </summary>
        protected void Unlock()
        {
            Unlocked.Add(Identifier);
        }
    }
}
