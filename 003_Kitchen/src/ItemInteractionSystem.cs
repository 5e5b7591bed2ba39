using Unity.Entities;

namespace Kitchen
{
    /// <summary>
    /// Carries out the interactions that players attempt: for each attempt not yet performed,
    /// Perform runs if IsPossible allows it, and the attempt is then marked performed.
    /// </summary>
    public abstract class ItemInteractionSystem : GameSystemBase
    {
        protected struct InteractionData
        {
            public Entity Target;
            public EntityContext Context;
        }

        protected abstract bool IsPossible(ref InteractionData data);

        protected abstract void Perform(ref InteractionData data);

        protected override void OnUpdate()
        {
            EntityContext ctx = new EntityContext(EntityManager);
            Entities.WithAll<CPlayer>().ForEach((ref CAttemptingInteraction attempt) =>
            {
                if (attempt.Performed)
                    return;
                InteractionData data = new InteractionData { Target = attempt.Target, Context = ctx };
                if (!IsPossible(ref data))
                    return;
                Perform(ref data);
                attempt.Performed = true;
            }).WithoutBurst().WithStructuralChanges().Run();
        }
    }
}
