/*
 * Adds an interaction that locks a desk's discount rerolling, and it is allowed only on desks that
 * are not yet locked.
 */
namespace Kitchen
{
    using KitchenMods;
    using Unity.Entities;

    public class LockDeskIterators : ItemInteractionSystem
    {
        /// <summary>
        /// IsPossible fills this field and Perform reads it, so Perform relies on IsPossible
        /// running first for the same target.
        /// </summary>
        CApplianceDeskIterate Desk;

        protected override bool IsPossible(ref InteractionData data)
        {
            if (!Require(data.Target, out Desk))
                return false;
            if (Desk.IsLocked)
                return false;
            return true;
        }

        protected override void Perform(ref InteractionData data)
        {
            Desk.IsLocked = true;
            // The modified copy must be written back to the entity for the lock to take effect.
            data.Context.Set(data.Target, Desk);
        }
    }
}
