// Stand-in for the engine's entity-component world (Unity.Entities): entities, components,
// buffers, queries and a command buffer that queues and plays back, kept in plain collections.
// Only the members that the game calls; no chunks, no jobs, no Burst.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Unity.Collections;

namespace Unity.Entities
{
    public record struct Entity(int Index, int Version)
    {
        public static Entity Null => default;
    }

    public interface IComponentData { }

    public interface IBufferElementData { }

    /// <summary>A component's stored value; ForEach hands out references to Value itself.</summary>
    internal abstract class Box
    {
        public uint Version;
    }

    internal sealed class Box<T> : Box
    {
        public T Value;
    }

    public struct DynamicBuffer<T> where T : struct
    {
        readonly List<T> Items;
        internal DynamicBuffer(List<T> items) { Items = items; }
        public int Length => Items.Count;
        /// <summary>
        /// The indexer only reads in this stub; the engine's buffer indexer can also write an
        /// element.
        /// </summary>
        public T this[int index] => Items[index];
        public int Add(T element) { Items.Add(element); return Items.Count - 1; }
        public void Clear() => Items.Clear();
        public List<T>.Enumerator GetEnumerator() => Items.GetEnumerator();
    }

    public struct ComponentType
    {
        public Type Type;
        public ComponentType(Type type) { Type = type; }
        /// <summary>
        /// ReadOnly and ReadWrite give the same value here; the engine records the access mode
        /// along with the type.
        /// </summary>
        public static ComponentType ReadOnly<T>() => new ComponentType(typeof(T));
        public static ComponentType ReadWrite<T>() => new ComponentType(typeof(T));
        public static implicit operator ComponentType(Type type) => new ComponentType(type);
    }

    public class EntityQueryDesc
    {
        public ComponentType[] All = Array.Empty<ComponentType>();
    }

    public sealed class EntityManager
    {
        readonly SortedDictionary<int, Dictionary<Type, object>> Entities = new SortedDictionary<int, Dictionary<Type, object>>();
        int LastIndex;

        /// <summary>The world's change version: a write stamps it on the component.</summary>
        internal uint Version = 1;

        /// <summary>Above zero while an Entities.ForEach without WithStructuralChanges runs.</summary>
        internal int ForEachDepth;

        public Entity CreateEntity(params ComponentType[] types)
        {
            BeforeStructuralChange();
            Entity e = new Entity(++LastIndex, 1);
            Entities[e.Index] = new Dictionary<Type, object>();
            foreach (ComponentType type in types)
                AddComponent(e, type);
            return e;
        }

        /// <summary>
        /// Indices are never reused and every version is 1 in this stub, unlike the engine, which
        /// reuses a destroyed entity's index with a raised version.
        /// </summary>
        public bool Exists(Entity e) => e.Version == 1 && Entities.ContainsKey(e.Index);
        public void DestroyEntity(Entity e)
        {
            BeforeStructuralChange();
            Entities.Remove(e.Index);
        }

        public bool HasComponent<T>(Entity e) => Has(e, typeof(T));

        /// <summary>Buffer element types get an empty buffer; an existing component is kept.</summary>
        public void AddComponent(Entity e, ComponentType type)
        {
            BeforeStructuralChange();
            Dictionary<Type, object> components = Components(e);
            if (components.ContainsKey(type.Type))
                return;
            Type storage = typeof(IBufferElementData).IsAssignableFrom(type.Type) ? typeof(List<>) : typeof(Box<>);
            object store = Activator.CreateInstance(storage.MakeGenericType(type.Type));
            if (store is Box box)
                box.Version = Version;
            components[type.Type] = store;
        }

        public void AddComponent<T>(Entity e) where T : struct => AddComponent(e, typeof(T));

        public void AddComponentData<T>(Entity e, T value) where T : struct, IComponentData
        {
            AddComponent(e, typeof(T));
            SetComponentData(e, value);
        }

        public T GetComponentData<T>(Entity e) where T : struct, IComponentData => GetBox<T>(e).Value;

        public void SetComponentData<T>(Entity e, T value) where T : struct, IComponentData
        {
            Box<T> box = GetBox<T>(e);
            box.Value = value;
            box.Version = Version;
        }

        public void RemoveComponent<T>(Entity e)
        {
            BeforeStructuralChange();
            Components(e).Remove(typeof(T));
        }

        public DynamicBuffer<T> GetBuffer<T>(Entity e) where T : struct, IBufferElementData =>
            new DynamicBuffer<T>((List<T>)Get(e, typeof(T)));

        internal IEnumerable<Entity> All => Entities.Keys.Select(index => new Entity(index, 1)).ToList();
        internal bool Has(Entity e, Type type) => e.Version == 1 && Entities.TryGetValue(e.Index, out var c) && c.ContainsKey(type);
        internal Box<T> GetBox<T>(Entity e) => (Box<T>)Get(e, typeof(T));

        internal object Get(Entity e, Type type) =>
            Components(e).TryGetValue(type, out object store) ? store : throw new ArgumentException($"{e} has no {type.Name}");

        /// <summary>As in the engine, a ForEach run that may not change structure refuses it.</summary>
        void BeforeStructuralChange()
        {
            if (ForEachDepth > 0)
                throw new InvalidOperationException("Structural changes are not allowed in this Entities.ForEach; use WithStructuralChanges or an EntityCommandBuffer.");
        }

        Dictionary<Type, object> Components(Entity e) =>
            Exists(e) ? Entities[e.Index] : throw new ArgumentException($"{e} does not exist");
    }

    public sealed class EntityQuery
    {
        internal readonly List<Type> All = new List<Type>(), Any = new List<Type>(), None = new List<Type>(), Changed = new List<Type>();
        internal readonly EntityManager Manager;

        internal EntityQuery(EntityManager manager, EntityQueryDesc desc = null)
        {
            Manager = manager;
            if (desc != null)
                All.AddRange(desc.All.Select(t => t.Type));
        }

        /// <summary>With a change filter, only entities written after <paramref name="since"/> match.</summary>
        internal bool Matches(Entity e, uint since = 0) =>
            Manager.Exists(e) &&
            All.All(t => Manager.Has(e, t)) &&
            (Any.Count == 0 || Any.Any(t => Manager.Has(e, t))) &&
            !None.Any(t => Manager.Has(e, t)) &&
            (Changed.Count == 0 || Changed.Any(t => Manager.Has(e, t) && ((Box)Manager.Get(e, t)).Version > since));

        internal List<Entity> Entities(uint since = 0) => Manager.All.Where(e => Matches(e, since)).ToList();

        public int CalculateEntityCount() => Entities().Count;
        public bool IsEmpty => CalculateEntityCount() == 0;
        public NativeArray<Entity> ToEntityArray(Allocator allocator) => new NativeArray<Entity>(Entities().ToArray(), allocator);

        public NativeArray<T> ToComponentDataArray<T>(Allocator allocator) where T : struct, IComponentData =>
            new NativeArray<T>(Entities().Select(Manager.GetComponentData<T>).ToArray(), allocator);
    }

    public enum PlaybackPolicy { SinglePlayback }

    /// <summary>
    /// Queues changes and applies them in order at Playback. Entities it creates are placeholders
    /// until then; at playback they, and any component field that holds one, become the real ones.
    /// </summary>
    public sealed class EntityCommandBuffer : IDisposable
    {
        readonly List<Action<EntityManager, Dictionary<Entity, Entity>>> Commands = new List<Action<EntityManager, Dictionary<Entity, Entity>>>();
        int Created;

        /// <summary>
        /// The allocator and playback policy are ignored in this stub.
        /// </summary>
        public EntityCommandBuffer(Allocator allocator, PlaybackPolicy playbackPolicy = PlaybackPolicy.SinglePlayback) { }

        public Entity CreateEntity()
        {
            Entity placeholder = new Entity(-++Created, 1);
            Commands.Add((em, map) => map[placeholder] = em.CreateEntity());
            return placeholder;
        }

        public void DestroyEntity(Entity e) => Commands.Add((em, map) => em.DestroyEntity(Remap(e, map)));
        public void AddComponent<T>(Entity e) where T : struct => AddComponent(e, typeof(T));
        public void AddComponent(Entity e, ComponentType type) => Commands.Add((em, map) => em.AddComponent(Remap(e, map), type));

        public void AddComponent<T>(Entity e, T value) where T : struct, IComponentData =>
            Commands.Add((em, map) => em.AddComponentData(Remap(e, map), Remap(value, map)));

        public void SetComponent<T>(Entity e, T value) where T : struct, IComponentData =>
            Commands.Add((em, map) => em.SetComponentData(Remap(e, map), Remap(value, map)));

        public void RemoveComponent<T>(Entity e) => Commands.Add((em, map) => em.RemoveComponent<T>(Remap(e, map)));

        public void AppendToBuffer<T>(Entity e, T element) where T : struct, IBufferElementData =>
            Commands.Add((em, map) => em.GetBuffer<T>(Remap(e, map)).Add(Remap(element, map)));

        /// <summary>
        /// Commands stay queued after Playback, so this stub can play back twice; the engine throws
        /// on a second playback under SinglePlayback.
        /// </summary>
        public void Playback(EntityManager entityManager)
        {
            Dictionary<Entity, Entity> map = new Dictionary<Entity, Entity>();
            foreach (var command in Commands)
                command(entityManager, map);
        }

        public void Dispose() => Commands.Clear();

        static Entity Remap(Entity e, Dictionary<Entity, Entity> map) => map.TryGetValue(e, out Entity real) ? real : e;

        static T Remap<T>(T value, Dictionary<Entity, Entity> map)
        {
            object boxed = value;
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (field.FieldType == typeof(Entity))
                    field.SetValue(boxed, Remap((Entity)field.GetValue(boxed), map));
            return (T)boxed;
        }
    }

    public struct ComponentDataFromEntity<T> where T : struct, IComponentData
    {
        readonly EntityManager Manager;
        internal ComponentDataFromEntity(EntityManager manager) { Manager = manager; }
        public bool HasComponent(Entity e) => Manager.HasComponent<T>(e);
        /// <summary>
        /// Only reading is offered here; the engine's indexer can also set the component.
        /// </summary>
        public T this[Entity e] => Manager.GetComponentData<T>(e);
    }

    public struct BufferFromEntity<T> where T : struct, IBufferElementData
    {
        readonly EntityManager Manager;
        internal BufferFromEntity(EntityManager manager) { Manager = manager; }
        public DynamicBuffer<T> this[Entity e] => Manager.GetBuffer<T>(e);
    }
}
