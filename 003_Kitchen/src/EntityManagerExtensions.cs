using Unity.Collections;
using Unity.Entities;

namespace Kitchen;

public static class EntityManagerExtensions
{
    public static EntityCommandBuffer CreateCommandBuffer(this EntityManager em) => new EntityCommandBuffer(Allocator.Temp);

    /// <summary>
    /// Reads the component if the entity has it; otherwise gives the default and returns false.
    /// </summary>
    public static bool RequireComponent<T>(this EntityManager em, Entity e, out T component) where T : struct, IComponentData
    {
        bool has = em.HasComponent<T>(e);
        component = has ? em.GetComponentData<T>(e) : default;
        return has;
    }
}
