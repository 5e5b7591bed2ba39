/*
 * Destroys every entity carrying CAttachedEffect whose Parent entity has no CAppliance component.
 * OnUpdate builds a command buffer and hands it, with a read-only CAppliance lookup, to LambdaJob.
 * It then runs that job at once over the attachedEffectsQuery chunks. The job only records
 * destructions in the buffer, which is then passed to Set. The job runs either through a
 * Burst-compiled entry point or as managed code: OnCreateForCompiler stores both delegates,
 * OnUpdate picks one from BurstCompiler.IsEnabled, and BurstLoader resolves and caches the
 * compiled function pointer, falling back to managed execution when it gets none.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using KitchenData;
using MessagePack;
using UnityEngine;
using Kitchen;
using Unity.Burst;
using Unity.Burst.Intrinsics;
using Unity.Burst.LowLevel;
using Unity.Collections;
using Unity.Collections.LowLevel.Unsafe;
using Unity.Entities;
using Unity.Entities.CodeGeneratedJobForEach;
using Unity.Jobs;
using Unity.Jobs.LowLevel.Unsafe;
using Unity.Mathematics;
using Unity.Profiling;

namespace Kitchen
{
    public class CleanOrphanedEffects : GameSystemBase
    {
        /// <summary>
        /// Matches every entity that has CAttachedEffect, read-only; it is built once in
        /// OnCreateForCompiler and iterated on each OnUpdate.
        /// </summary>
        private EntityQuery attachedEffectsQuery;

        /// <summary>
        /// Profiler scope opened around each OnUpdate run, created under the name
        /// "OnUpdate_LambdaJob0".
        /// </summary>
        private ProfilerMarker onUpdateMarker;

        public CleanOrphanedEffects()
        {
        }

        /// <summary>
        /// Order matters here: the query must exist before OnUpdate runs it, and the managed
        /// delegate must be stored before BurstCompile wraps it, since the Burst delegate is built
        /// from that field.
        /// </summary>
        protected override unsafe void OnCreateForCompiler()
        {
            base.OnCreateForCompiler();
            this.attachedEffectsQuery = BuildAttachedEffectsQuery(this);
            global::Kitchen.CleanOrphanedEffects.LambdaJob.s_RunWithoutJobSystemDelegateFieldNoBurst = (InternalCompilerInterface.JobChunkRunWithoutJobSystemDelegate) global::Kitchen.CleanOrphanedEffects.LambdaJob.RunWithoutJobSystem;
            global::Kitchen.CleanOrphanedEffects.LambdaJob.s_RunWithoutJobSystemDelegateFieldBurst = InternalCompilerInterface.BurstCompile(global::Kitchen.CleanOrphanedEffects.LambdaJob.s_RunWithoutJobSystemDelegateFieldNoBurst);
            this.onUpdateMarker = new ProfilerMarker("OnUpdate_LambdaJob0");
        }

        /// <summary>
        /// Holds one EntityQueryDesc whose All list has CAttachedEffect as read-only, so the query
        /// matches entities with that component whatever else they carry; GetEntityQuery registers
        /// it with the given system.
        /// </summary>
        public static EntityQuery BuildAttachedEffectsQuery(ComponentSystemBase componentSystem)
        {
            EntityQueryDesc[] descs = new EntityQueryDesc[1];
            EntityQueryDesc desc = new EntityQueryDesc();
            descs[0] = desc;
            desc.All = new ComponentType[1]
                    {ComponentType.ReadOnly<CAttachedEffect>()};
            EntityQuery query = componentSystem.GetEntityQuery(descs);
            return query;
        }

        /// <summary>
        /// Initialize has an empty body, but calling it forces BurstLoader's static constructor to
        /// run first, and that constructor starts compilation of RunWithoutJobSystem through
        /// Constructor.
        /// </summary>
        public static void InitializeJob()
        {
            global::Kitchen.CleanOrphanedEffects.LambdaJob.BurstLoader.Initialize();
        }

        protected override unsafe void OnUpdate()
        {
            using (onUpdateMarker.Auto())
            {
                LambdaDisplayClass displayClass = default;
                displayClass.system = this;
                // A fresh command buffer is made each update; the job defers its DestroyEntity
                // calls into it because entities cannot be destroyed while their chunk is being
                // iterated.
                displayClass.ecb = EntityManager.CreateCommandBuffer();
                LambdaJob job = default;
                // Copies the buffer from displayClass into the job and fills the CAppliance
                // lookup; this must come before the run, or the job would hold default, unusable
                // handles.
                job.ScheduleTimeInitialize(this, ref displayClass);
                // Runs the job over the query's chunks on this thread before returning; the Burst
                // entry is chosen only when Burst is enabled, and otherwise the managed delegate
                // stored in OnCreateForCompiler runs.
                InternalCompilerInterface.UnsafeRunJobChunk(UnsafeUtility.AddressOf(ref job), attachedEffectsQuery,
                    BurstCompiler.IsEnabled ? LambdaJob.s_RunWithoutJobSystemDelegateFieldBurst : LambdaJob.s_RunWithoutJobSystemDelegateFieldNoBurst);
                // Copies the job's buffer value back, so the buffer that received the destroy
                // commands is the one handed to Set.
                job.WriteToDisplayClass(ref displayClass);
                Set(EntityManager, displayClass.ecb);
            }
        }

        /// <summary>
        /// Holds the values the per-entity body works with. LambdaBody only throws if called; the
        /// work is done by LambdaJob.OriginalLambdaBody, with these values copied in through
        /// ReadFromDisplayClass.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct LambdaDisplayClass
        {
            public global::Kitchen.CleanOrphanedEffects system;

            public EntityCommandBuffer ecb;

            internal void LambdaBody(Entity e, in CAttachedEffect effect)
            {
                LambdaForEachDescriptionConstructionMethods.ThrowCodeGenInvalidMethodCalledException();
            }
        }


        /// <summary>
        /// IJobChunk that visits each chunk of attachedEffectsQuery and calls OriginalLambdaBody
        /// for every entity in it; ScheduleTimeInitialize fills its fields before the run.
        /// </summary>
        [DOTSCompilerGenerated]
        [BurstCompile]
        [NoAlias]
        private struct LambdaJob : IJobChunk
        {
            public EntityCommandBuffer ecb;

            [NoAlias]
            [ReadOnly]
            private ComponentDataFromEntity<CAppliance> _ComponentDataFromEntity_CAppliance_0;

            private LambdaParameterValueProviders _lambdaParameterValueProviders;

            [NativeDisableUnsafePtrRestriction]
            private unsafe LambdaParameterValueProviders.Runtimes* _runtimes;

            /// <summary>
            /// Managed entry point, set in OnCreateForCompiler and used when Burst is disabled.
            /// </summary>
            internal static InternalCompilerInterface.JobChunkRunWithoutJobSystemDelegate s_RunWithoutJobSystemDelegateFieldNoBurst;

            /// <summary>
            /// Burst-compiled wrapper of the managed entry point, chosen by OnUpdate when
            /// BurstCompiler.IsEnabled is true.
            /// </summary>
            internal static InternalCompilerInterface.JobChunkRunWithoutJobSystemDelegate s_RunWithoutJobSystemDelegateFieldBurst;

            /// <summary>
            /// The test is HasComponent on the Parent entity, so any effect whose Parent lacks
            /// CAppliance is queued for destruction. The destruction is only recorded here, so
            /// later entities in the same chunk are still read normally.
            /// </summary>
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            internal void OriginalLambdaBody(Entity e, in CAttachedEffect effect)
            {
                if (!this._ComponentDataFromEntity_CAppliance_0.HasComponent(effect.Parent))
                {
                    ecb.DestroyEntity(e);
                }
            }

            public void ReadFromDisplayClass(ref LambdaDisplayClass displayClass)
            {
                ecb = displayClass.ecb;
            }

            public void WriteToDisplayClass(ref LambdaDisplayClass displayClass)
            {
                displayClass.ecb = ecb;
            }
            
            /// <summary>
            /// Loops j from 0 to chunk.Count - 1, reading the entity and its CAttachedEffect at
            /// index j; for a chunk of 3 entities, the body runs for indices 0, 1 and 2.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private void IterateEntities(ref ArchetypeChunk chunk, [NoAlias] ref LambdaParameterValueProviders.Runtimes runtimes)
            {
                int count = chunk.Count;
                for (int j = 0; j < count; j++)
                {
                    this.OriginalLambdaBody(runtimes.runtime_e.For(j), in runtimes.runtime_effect.For(j));
                }
            }

            /// <summary>
            /// Runs before the job: the providers are set first, then the command buffer is copied
            /// from displayClass, then the CAppliance lookup is taken read-only from the system.
            /// </summary>
            public void ScheduleTimeInitialize(CleanOrphanedEffects componentSystem, ref LambdaDisplayClass displayClass)
            {
                this._lambdaParameterValueProviders.ScheduleTimeInitialize(componentSystem);
                ReadFromDisplayClass(ref displayClass);

                this._ComponentDataFromEntity_CAppliance_0 = componentSystem.GetComponentDataFromEntity<CAppliance>(isReadOnly: true);
            }

            /// <summary>
            /// Called once per chunk. The providers use only the chunk; chunkIndex and
            /// firstEntityIndex are passed along but not used by them.
            /// </summary>
            public void Execute(ArchetypeChunk chunk, int chunkIndex, int firstEntityIndex)
            {
                LambdaParameterValueProviders.Runtimes runtimes = _lambdaParameterValueProviders.PrepareToExecuteOnEntitiesInMethod(ref chunk, chunkIndex, firstEntityIndex);
                IterateEntities(ref chunk, ref runtimes);
            }

            [BurstCompile]
            [MonoPInvokeCallback(typeof(InternalCompilerInterface.JobChunkRunWithoutJobSystemDelegate))]
            public static unsafe void RunWithoutJobSystem(ArchetypeChunkIterator* archetypeChunkIterator, void* jobData)
            {
                BurstLoader.Invoke(archetypeChunkIterator, jobData);
            }

            /// <summary>
            /// Pairs each lambda parameter with a provider, the entity and its CAttachedEffect,
            /// both read-only; ScheduleTimeInitialize binds them to the system, and
            /// PrepareToExecuteOnEntitiesInMethod yields per-chunk accessors.
            /// </summary>
            private unsafe struct LambdaParameterValueProviders
            {
                [NoAlias]
                [ReadOnly]
                private LambdaParameterValueProvider_Entity forParameter_e;

                [NoAlias]
                [ReadOnly]
                private LambdaParameterValueProvider_IComponentData<CAttachedEffect> forParameter_effect;

                public void ScheduleTimeInitialize(CleanOrphanedEffects componentSystem)
                {
                    this.forParameter_e.ScheduleTimeInitialize(componentSystem, isReadOnly: true);
                    this.forParameter_effect.ScheduleTimeInitialize(componentSystem, isReadOnly: true);
                }

                public LambdaParameterValueProviders.Runtimes PrepareToExecuteOnEntitiesInMethod(ref ArchetypeChunk p0, int p1, int p2)
                {
                    LambdaParameterValueProviders.Runtimes result = default(LambdaParameterValueProviders.Runtimes);
                    result.runtime_e = this.forParameter_e.PrepareToExecuteOnEntitiesIn(ref p0);
                    result.runtime_effect = this.forParameter_effect.PrepareToExecuteOnEntitiesIn(ref p0);
                    return result;
                }

                [NoAlias]
                public struct Runtimes
                {
                    [NoAlias] public LambdaParameterValueProvider_Entity.Runtime runtime_e;

                    [NoAlias] public LambdaParameterValueProvider_IComponentData<CAttachedEffect>.Runtime runtime_effect;
                }
            }

            /// <summary>
            /// Keeps the Burst compilation handle and the resolved function pointer for
            /// RunWithoutJobSystem.
            /// </summary>
            internal static class BurstLoader
            {
                /// <summary>
                /// Cached function pointer; it stays IntPtr.Zero until a lookup succeeds and is not
                /// looked up again after that.
                /// </summary>
                private static IntPtr Pointer;

                /// <summary>
                /// Handle returned by CompileILPPMethod2 in Constructor, needed later to resolve
                /// Pointer.
                /// </summary>
                private static IntPtr DeferredCompilation;

                /// <summary>
                /// Marked BurstDiscard, so inside Burst-compiled code the call is removed and the
                /// caller's pointer stays IntPtr.Zero; in managed code it resolves Pointer once and
                /// copies it out.
                /// </summary>
                [BurstDiscard]
                private unsafe static void GetFunctionPointerDiscard(ref IntPtr pointer)
                {
                    if (Pointer == IntPtr.Zero)
                    {
                        Pointer = (IntPtr) BurstCompiler.GetILPPMethodFunctionPointer2(DeferredCompilation, typeof(LambdaJob).GetMethod("ahn",
                                                                                           new Type[2]
                                                                                           {
                                                                                               typeof(ArchetypeChunkIterator*
                                                                                               ), typeof(void*)
                                                                                           }).MethodHandle, typeof(RunDelegate)
                                                                                           .TypeHandle);
                    }

                    pointer = Pointer;
                }

                /// <summary>
                /// Returns IntPtr.Zero whenever the discarded method did not run or resolution
                /// produced nothing, and that zero sends Invoke down the managed path.
                /// </summary>
                private static IntPtr GetFunctionPointer()
                {
                    IntPtr pointer = IntPtr.Zero;
                    GetFunctionPointerDiscard(ref pointer);
                    return pointer;
                }

                /// <summary>
                /// Requests compilation of RunWithoutJobSystem, matched by its two pointer
                /// parameter types, and keeps the handle for GetFunctionPointerDiscard.
                /// </summary>
                public static unsafe void Constructor()
                {
                    DeferredCompilation = BurstCompiler.CompileILPPMethod2(typeof(LambdaJob)
                        .GetMethod("RunWithoutJobSystem",
                            new Type[2]
                            {
                                typeof(ArchetypeChunkIterator*), typeof(void*)
                            }).MethodHandle);
                }

                public static void Initialize()
                {
                }

                /// <summary>
                /// Calls the Burst-compiled job when there is one; otherwise the job's managed code runs.
                /// </summary>
                public static unsafe void Invoke(ArchetypeChunkIterator* archetypeChunkIterator, void* jobData)
                {
                    if (BurstCompiler.IsEnabled)
                    {
                        IntPtr pointer = GetFunctionPointer();
                        // A zero pointer is the only signal for the fallback; for example, with
                        // Burst enabled but no resolved pointer, control still reaches RunJobChunk
                        // below.
                        if (pointer != IntPtr.Zero)
                        {
                            Marshal.GetDelegateForFunctionPointer<RunDelegate>(pointer)(archetypeChunkIterator, jobData);
                            return;
                        }
                    }
                    // jobData is the address of the LambdaJob that OnUpdate passed in, and AsRef
                    // views that job in place as a ref.
                    InternalCompilerInterface.RunJobChunk(ref UnsafeUtility.AsRef<LambdaJob>(jobData), ref *archetypeChunkIterator);
                }

                /// <summary>
                /// Runs Constructor on first use of BurstLoader, so compilation is requested before
                /// any pointer lookup.
                /// </summary>
                static BurstLoader()
                {
                    Constructor();
                }
            }

            /// <summary>
            /// Signature shared with the job entry point: a chunk iterator pointer and an untyped
            /// job data pointer.
            /// </summary>
            public unsafe delegate void RunDelegate(ArchetypeChunkIterator* archetypeChunkIterator, void* jobData);
        }
    }
}
