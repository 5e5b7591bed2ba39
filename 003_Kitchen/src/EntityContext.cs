using Unity.Entities;

namespace Kitchen;

/// <summary>
/// Makes and changes entities directly through the EntityManager.
/// </summary>
public class EntityContext
{
    readonly EntityManager EntityManager;

    public EntityContext(EntityManager entity_manager)
    {
        EntityManager = entity_manager;
    }

    public Entity CreateItem(int id)
    {
        Entity item = EntityManager.CreateEntity();
        Set(item, new CItem { ID = id });
        return item;
    }

    /// <summary>
    /// Puts the item on the holder and links both ways.
    /// </summary>
    public void UpdateHolder(Entity item, Entity holder)
    {
        Set(holder, new CItemHolder { HeldItem = item });
        Set(item, new CHeldBy { Holder = holder });
    }

    /// <summary>
    /// Adds the component, or replaces it if the entity has one.
    /// </summary>
    public void Set<T>(Entity e, T component) where T : struct, IComponentData => EntityManager.AddComponentData(e, component);
}
