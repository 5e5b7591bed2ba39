// Stand-in for the engine's job, collection, Burst and profiling packages (Unity.Jobs,
// Unity.Collections, Unity.Burst, Unity.Profiling) and for what generated entity jobs call
// (Unity.Entities.CodeGeneratedJobForEach). Jobs run at once on the calling thread; there is no
// Burst compiler, so nothing is ever compiled and the managed path always runs.
using System;
using System.Collections.Generic;
using Unity.Collections;
using Unity.Entities;

namespace Unity.Jobs
{
    public struct JobHandle
    {
        /// <summary>
        /// Returns at once in this stub, since jobs have already run; the engine's Complete blocks
        /// until the job is done.
        /// </summary>
        public void Complete() { }
    }
}

namespace Unity.Jobs.LowLevel.Unsafe
{
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }
}

namespace Unity.Collections
{
    public enum Allocator { Temp, TempJob }

    public struct NativeArray<T> : IDisposable where T : struct
    {
        readonly T[] Items;
        /// <summary>
        /// The array is wrapped, not copied, unlike the engine's constructor, which copies it;
        /// Dispose frees nothing, so it stays usable afterwards.
        /// </summary>
        public NativeArray(T[] array, Allocator allocator) { Items = array; }
        public int Length => Items.Length;
        /// <summary>
        /// Read-only here, while the engine's NativeArray indexer can also write.
        /// </summary>
        public T this[int index] => Items[index];
        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)Items).GetEnumerator();
        public void Dispose() { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class ReadOnlyAttribute : Attribute { }
}

namespace Unity.Collections.LowLevel.Unsafe
{
    [AttributeUsage(AttributeTargets.Field)]
    public class NativeDisableUnsafePtrRestrictionAttribute : Attribute { }

    public static unsafe class UnsafeUtility
    {
        public static void* AddressOf<T>(ref T output) where T : struct => System.Runtime.CompilerServices.Unsafe.AsPointer(ref output);
        public static ref T AsRef<T>(void* ptr) where T : struct => ref System.Runtime.CompilerServices.Unsafe.AsRef<T>(ptr);
    }
}

namespace Unity.Burst
{
    [AttributeUsage(AttributeTargets.All)]
    public class BurstCompileAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class BurstDiscardAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public class NoAliasAttribute : Attribute { }

    /// <summary>There is no Burst compiler here: nothing is compiled and no function pointer exists.</summary>
    public static unsafe class BurstCompiler
    {
        public static bool IsEnabled => false;
        public static IntPtr CompileILPPMethod2(RuntimeMethodHandle burstMethodHandle) => IntPtr.Zero;

        public static void* GetILPPMethodFunctionPointer2(IntPtr ilppMethod, RuntimeMethodHandle managedMethodHandle, RuntimeTypeHandle delegateTypeHandle) => null;
    }
}

namespace Unity.Profiling
{
    public struct ProfilerMarker
    {
        /// <summary>
        /// Markers record nothing in this stub; the engine collects profiling samples under the
        /// name.
        /// </summary>
        public ProfilerMarker(string name) { }
        public AutoScope Auto() => default;

        public struct AutoScope : IDisposable
        {
            public void Dispose() { }
        }
    }
}

namespace Unity.Entities
{
    [AttributeUsage(AttributeTargets.All)]
    public class DOTSCompilerGeneratedAttribute : Attribute { }

    public interface IJobChunk
    {
        void Execute(ArchetypeChunk chunk, int chunkIndex, int firstEntityIndex);
    }

    /// <summary>The entities a job visits. The stand-in puts all of a query's entities in one chunk.</summary>
    public struct ArchetypeChunk
    {
        internal List<Entity> Entities;
        internal EntityManager Manager;
        public int Count => Entities.Count;
    }

    public struct ArchetypeChunkIterator
    {
        internal ArchetypeChunk[] Chunks;
    }

    public static unsafe class InternalCompilerInterface
    {
        public delegate void JobChunkRunWithoutJobSystemDelegate(ArchetypeChunkIterator* archetypeChunkIterator, void* jobData);

        public static JobChunkRunWithoutJobSystemDelegate BurstCompile(JobChunkRunWithoutJobSystemDelegate d) => d;

        /// <summary>Hands the query's entities, as of now, to the job's run function.</summary>
        public static void UnsafeRunJobChunk(void* jobData, EntityQuery query, JobChunkRunWithoutJobSystemDelegate functionPointer)
        {
            ArchetypeChunkIterator iterator = new ArchetypeChunkIterator
            {
                Chunks = new[] { new ArchetypeChunk { Entities = query.Entities(), Manager = query.Manager } }
            };
            functionPointer(&iterator, jobData);
        }

        /// <summary>Executes the job on each chunk of the iterator.</summary>
        public static void RunJobChunk<T>(ref T jobData, ref ArchetypeChunkIterator iterator) where T : struct, IJobChunk
        {
            int first = 0;
            for (int i = 0; i < iterator.Chunks.Length; i++)
            {
                jobData.Execute(iterator.Chunks[i], i, first);
                first += iterator.Chunks[i].Count;
            }
        }
    }

    public static class LambdaForEachDescriptionConstructionMethods
    {
        public static void ThrowCodeGenInvalidMethodCalledException() =>
            throw new InvalidOperationException("This method is replaced by generated code and must not be called.");
    }
}

namespace Unity.Entities.CodeGeneratedJobForEach
{
    public struct LambdaParameterValueProvider_Entity
    {
        public void ScheduleTimeInitialize(ComponentSystemBase componentSystem, bool isReadOnly) { }
        public Runtime PrepareToExecuteOnEntitiesIn(ref ArchetypeChunk chunk) => new Runtime { Chunk = chunk };

        public struct Runtime
        {
            internal ArchetypeChunk Chunk;
            public Entity For(int i) => Chunk.Entities[i];
        }
    }

    public struct LambdaParameterValueProvider_IComponentData<T> where T : struct, IComponentData
    {
        bool IsReadOnly;

        public void ScheduleTimeInitialize(ComponentSystemBase componentSystem, bool isReadOnly) => IsReadOnly = isReadOnly;
        public Runtime PrepareToExecuteOnEntitiesIn(ref ArchetypeChunk chunk) => new Runtime { Chunk = chunk, IsReadOnly = IsReadOnly };

        public struct Runtime
        {
            internal ArchetypeChunk Chunk;
            internal bool IsReadOnly;

            /// <summary>A reference to the stored component; a writable one is marked changed.</summary>
            public ref T For(int i)
            {
                Box<T> box = Chunk.Manager.GetBox<T>(Chunk.Entities[i]);
                if (!IsReadOnly)
                    box.Version = Chunk.Manager.Version;
                return ref box.Value;
            }
        }
    }

    public struct LambdaParameterValueProvider_DynamicBuffer<T> where T : struct, IBufferElementData
    {
        public void ScheduleTimeInitialize(ComponentSystemBase componentSystem, bool isReadOnly) { }
        public Runtime PrepareToExecuteOnEntitiesIn(ref ArchetypeChunk chunk) => new Runtime { Chunk = chunk };

        public struct Runtime
        {
            internal ArchetypeChunk Chunk;
            public DynamicBuffer<T> For(int i) => Chunk.Manager.GetBuffer<T>(Chunk.Entities[i]);
        }
    }
}

// Namespaces that the game imports without using a type from them.
namespace Unity.Burst.Intrinsics { internal static class Namespace { } }
namespace Unity.Burst.LowLevel { internal static class Namespace { } }
namespace Unity.Entities.UniversalDelegates { internal static class Namespace { } }
namespace Unity.Mathematics { internal static class Namespace { } }
