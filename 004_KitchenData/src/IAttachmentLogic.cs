/*
 * ECS component contract whose Attach method receives an entity manager, a command buffer and the
 * target entity.
 */
using Unity.Entities;

namespace KitchenData
{
    public interface IAttachmentLogic : IAttachableProperty, IComponentData
    {
        public void Attach(EntityManager em, EntityCommandBuffer ecb, Entity e);
    }
}
