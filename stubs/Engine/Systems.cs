// Stand-in for the engine's entity systems (Unity.Entities): worlds, systems, groups and their
// ordering, and Entities.ForEach, which runs its lambda at once over a snapshot of the matching
// entities. Only the members that the game calls.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Unity.Jobs;

namespace Unity.Entities
{
    public class World
    {
        readonly Dictionary<Type, ComponentSystemBase> Systems = new Dictionary<Type, ComponentSystemBase>();
        public EntityManager EntityManager { get; } = new EntityManager();

        public World(string name) { }

        public T GetOrCreateSystem<T>() where T : ComponentSystemBase => (T)GetOrCreateSystem(typeof(T));

        public ComponentSystemBase GetOrCreateSystem(Type type)
        {
            if (!Systems.TryGetValue(type, out ComponentSystemBase system))
            {
                Systems[type] = system = (ComponentSystemBase)Activator.CreateInstance(type);
                system.Create(this);
            }
            return system;
        }
    }

    public abstract class ComponentSystemBase
    {
        readonly List<EntityQuery> Required = new List<EntityQuery>();
        internal uint LastSystemVersion;

        public World World { get; private set; }
        public EntityManager EntityManager => World.EntityManager;

        internal void Create(World world)
        {
            World = world;
            OnCreateForCompiler();
            OnCreate();
        }

        protected virtual void OnCreateForCompiler() { }
        protected virtual void OnCreate() { }
        protected abstract void OnUpdate();

        /// <summary>
        /// Runs OnUpdate unless a required query is empty. Writes made during the update carry this
        /// update's version, so the system's own change filters don't see them next time.
        /// </summary>
        public void Update()
        {
            if (Required.Any(q => q.IsEmpty))
                return;
            EntityManager.Version++;
            OnUpdate();
            LastSystemVersion = EntityManager.Version++;
        }

        protected void RequireForUpdate(EntityQuery query) => Required.Add(query);

        public EntityQuery GetEntityQuery(params ComponentType[] componentTypes) =>
            new EntityQuery(EntityManager, new EntityQueryDesc { All = componentTypes });

        public EntityQuery GetEntityQuery(params EntityQueryDesc[] queryDesc) => new EntityQuery(EntityManager, queryDesc.Single());
    }

    public abstract class SystemBase : ComponentSystemBase
    {
        protected ForEachLambdaJobDescription Entities => new ForEachLambdaJobDescription(this);
        protected JobHandle Dependency { get; set; }

        public bool HasComponent<T>(Entity e) where T : struct => EntityManager.HasComponent<T>(e);

        public ComponentDataFromEntity<T> GetComponentDataFromEntity<T>(bool isReadOnly = false) where T : struct, IComponentData =>
            new ComponentDataFromEntity<T>(EntityManager);

        public BufferFromEntity<T> GetBufferFromEntity<T>(bool isReadOnly = false) where T : struct, IBufferElementData =>
            new BufferFromEntity<T>(EntityManager);

        public bool HasSingleton<T>() where T : struct, IComponentData => !GetEntityQuery(typeof(T)).IsEmpty;

        /// <summary>Throws unless exactly one entity has the component.</summary>
        public T GetSingleton<T>() where T : struct, IComponentData =>
            EntityManager.GetComponentData<T>(GetEntityQuery(typeof(T)).Entities().Single());

        public void SetSingleton<T>(T value) where T : struct, IComponentData =>
            EntityManager.SetComponentData(GetEntityQuery(typeof(T)).Entities().Single(), value);
    }

    public class ComponentSystemGroup : ComponentSystemBase
    {
        readonly List<ComponentSystemBase> Systems = new List<ComponentSystemBase>();

        public void AddSystemToUpdateList(ComponentSystemBase system) => Systems.Add(system);

        /// <summary>
        /// OrderFirst systems lead; then each system follows those that UpdateBefore/UpdateAfter
        /// place ahead of it, otherwise keeping the order in which it was added.
        /// </summary>
        public void SortSystems()
        {
            List<ComponentSystemBase> rest = Systems.OrderBy(s => s.GetType().GetCustomAttribute<UpdateInGroupAttribute>()?.OrderFirst == true ? 0 : 1).ToList();
            Systems.Clear();
            while (rest.Count > 0)
            {
                ComponentSystemBase next = rest.First(s => !rest.Any(other => MustPrecede(other.GetType(), s.GetType())));
                rest.Remove(next);
                Systems.Add(next);
            }
            foreach (ComponentSystemGroup group in Systems.OfType<ComponentSystemGroup>())
                group.SortSystems();
        }

        static bool MustPrecede(Type a, Type b) =>
            a.GetCustomAttributes<UpdateBeforeAttribute>().Any(x => x.SystemType == b) ||
            b.GetCustomAttributes<UpdateAfterAttribute>().Any(x => x.SystemType == a);

        protected override void OnUpdate()
        {
            foreach (ComponentSystemBase system in Systems)
                system.Update();
        }
    }

    public class SimulationSystemGroup : ComponentSystemGroup { }

    public static class DefaultWorldInitialization
    {
        /// <summary>
        /// Creates the systems, puts each into the group its UpdateInGroup names (the simulation
        /// group by default) and sorts the groups.
        /// </summary>
        public static void AddSystemsToRootLevelSystemGroups(World world, IEnumerable<Type> systemTypes)
        {
            SimulationSystemGroup root = world.GetOrCreateSystem<SimulationSystemGroup>();
            foreach (Type type in systemTypes)
            {
                Type group = type.GetCustomAttribute<UpdateInGroupAttribute>()?.GroupType ?? typeof(SimulationSystemGroup);
                ((ComponentSystemGroup)world.GetOrCreateSystem(group)).AddSystemToUpdateList(world.GetOrCreateSystem(type));
            }
            root.SortSystems();
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class UpdateInGroupAttribute : Attribute
    {
        public Type GroupType { get; }
        public bool OrderFirst { get; set; }
        public UpdateInGroupAttribute(Type groupType) { GroupType = groupType; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class UpdateBeforeAttribute : Attribute
    {
        public Type SystemType { get; }
        public UpdateBeforeAttribute(Type systemType) { SystemType = systemType; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class UpdateAfterAttribute : Attribute
    {
        public Type SystemType { get; }
        public UpdateAfterAttribute(Type systemType) { SystemType = systemType; }
    }

    /// <summary>
    /// Entities.ForEach. The lambda's parameters pick the entities: a component or buffer parameter
    /// requires it. An Entity parameter gets the entity, an int its index in the query. A ref or in
    /// component parameter refers to the stored value itself, so writes made through the
    /// EntityManager inside the lambda are seen and kept.
    /// </summary>
    public class ForEachLambdaJobDescription
    {
        static readonly ConcurrentDictionary<Type, Action<Delegate, object[]>> Invokers = new ConcurrentDictionary<Type, Action<Delegate, object[]>>();

        readonly SystemBase System;
        readonly EntityQuery Query;
        Delegate Body;
        bool StructuralChanges;

        internal ForEachLambdaJobDescription(SystemBase system)
        {
            System = system;
            Query = new EntityQuery(system.EntityManager);
        }

        public ForEachLambdaJobDescription WithAll<T>() => With(Query.All, typeof(T));
        public ForEachLambdaJobDescription WithAll<T1, T2>() => With(Query.All, typeof(T1), typeof(T2));
        public ForEachLambdaJobDescription WithAll<T1, T2, T3>() => With(Query.All, typeof(T1), typeof(T2), typeof(T3));
        public ForEachLambdaJobDescription WithNone<T>() => With(Query.None, typeof(T));
        public ForEachLambdaJobDescription WithNone<T1, T2>() => With(Query.None, typeof(T1), typeof(T2));
        public ForEachLambdaJobDescription WithAny<T1, T2>() => With(Query.Any, typeof(T1), typeof(T2));
        public ForEachLambdaJobDescription WithChangeFilter<T>() => With(Query.Changed, typeof(T));
        public ForEachLambdaJobDescription WithoutBurst() => this;

        /// <summary>Lets the lambda create, destroy, add and remove; without it these throw.</summary>
        public ForEachLambdaJobDescription WithStructuralChanges()
        {
            StructuralChanges = true;
            return this;
        }

        /// <summary>The query is filled in by ForEach, so the field sees the lambda's components too.</summary>
        public ForEachLambdaJobDescription WithStoreEntityQueryInField(ref EntityQuery query)
        {
            query = Query;
            return this;
        }

        public ForEachLambdaJobDescription ForEach(Delegate body)
        {
            Body = body;
            foreach (Type type in Parameters().Select(ComponentOf).Where(t => t != null))
                Query.All.Add(type);
            return this;
        }

        public JobHandle ScheduleParallel(JobHandle dependsOn = default) { Run(); return default; }

        /// <summary>
        /// Entities made during the run are not visited; entities destroyed or changed so that they
        /// no longer match are skipped.
        /// </summary>
        public void Run()
        {
            EntityManager em = System.EntityManager;
            ParameterInfo[] parameters = Parameters();
            Type[] types = parameters.Select(ValueType).ToArray();
            Type[] components = parameters.Select(ComponentOf).ToArray();
            Action<Delegate, object[]> invoke = Invokers.GetOrAdd(Body.GetType(), Compile);
            List<Entity> entities = Query.Entities(System.LastSystemVersion);
            int depth = StructuralChanges ? 0 : 1;
            em.ForEachDepth += depth;
            try
            {
                for (int i = 0; i < entities.Count; i++)
                {
                    Entity e = entities[i];
                    if (!Query.Matches(e))
                        continue;
                    object[] args = new object[parameters.Length];
                    for (int k = 0; k < parameters.Length; k++)
                    {
                        if (types[k] == typeof(Entity))
                            args[k] = e;
                        else if (types[k] == typeof(int))
                            args[k] = i;
                        else if (types[k] != components[k])
                            args[k] = Activator.CreateInstance(types[k], BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { em.Get(e, components[k]) }, null);
                        else
                        {
                            Box box = (Box)em.Get(e, components[k]);
                            if (parameters[k].ParameterType.IsByRef && !parameters[k].IsIn)
                                box.Version = em.Version;
                            args[k] = box;
                        }
                    }
                    invoke(Body, args);
                }
            }
            finally
            {
                em.ForEachDepth -= depth;
            }
        }

        ForEachLambdaJobDescription With(List<Type> list, params Type[] types)
        {
            list.AddRange(types);
            return this;
        }

        ParameterInfo[] Parameters() => Body.GetType().GetMethod("Invoke").GetParameters();

        /// <summary>The parameter's type, without ref or in.</summary>
        static Type ValueType(ParameterInfo parameter) =>
            parameter.ParameterType.IsByRef ? parameter.ParameterType.GetElementType() : parameter.ParameterType;

        /// <summary>The component a parameter requires: its own type, or a buffer's element type.</summary>
        static Type ComponentOf(ParameterInfo parameter)
        {
            Type type = ValueType(parameter);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(DynamicBuffer<>))
                return type.GetGenericArguments()[0];
            return typeof(IComponentData).IsAssignableFrom(type) ? type : null;
        }

        /// <summary>Builds (body, args) => body(args...), passing a component as a reference to its box's Value.</summary>
        static Action<Delegate, object[]> Compile(Type delegateType)
        {
            ParameterInfo[] parameters = delegateType.GetMethod("Invoke").GetParameters();
            ParameterExpression body = Expression.Parameter(typeof(Delegate));
            ParameterExpression args = Expression.Parameter(typeof(object[]));
            Expression[] values = parameters.Select((p, k) =>
            {
                Type type = ValueType(p);
                Expression arg = Expression.ArrayIndex(args, Expression.Constant(k));
                return type == ComponentOf(p)
                    ? (Expression)Expression.Field(Expression.Convert(arg, typeof(Box<>).MakeGenericType(type)), "Value")
                    : Expression.Convert(arg, type);
            }).ToArray();
            Expression call = Expression.Invoke(Expression.Convert(body, delegateType), values);
            return Expression.Lambda<Action<Delegate, object[]>>(call, body, args).Compile();
        }
    }
}
