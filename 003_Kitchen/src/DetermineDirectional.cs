/*
 * Fills each entity's CAffectedBy buffer with the directional effect appliers that point at it.
 * OnUpdate snapshots every entity with CAppliesEffect, CEffectRangeDirectional and CPosition into
 * a temporary array. It runs LambdaJob once over all entities with CAffectedBy and CPosition, then
 * disposes the array. For each affected entity, the job tests every applier: the target point is
 * the applier's position plus Forward(1f), the affected position must lie within 0.25 of it by
 * Chebyshev distance, and both positions must map to the same room in the system's TileManager.
 * Matching appliers are appended to the buffer, and nothing here clears it.
 */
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
    [UpdateInGroup(typeof(DetermineEffectsGroup))]
    public class DetermineDirectional : GameEffectSystemBase
    {
        /// <summary>
        /// Applier query, built in Initialise rather than in OnCreateForCompiler; OnUpdate needs it
        /// to exist before the first run.
        /// </summary>
        private EntityQuery EffectAppliers;

        /// <summary>
        /// CAffectedBy is taken read-write because the job appends to it; CPosition is read-only.
        /// </summary>
        private EntityQuery affectedQuery;

        private ProfilerMarker onUpdateMarker;

        /// <summary>
        /// Calls the base first, then builds EffectAppliers.
        /// </summary>
        protected override void Initialise()
        {
            base.Initialise();
            this.EffectAppliers = GetEntityQuery(typeof(CAppliesEffect), typeof(CEffectRangeDirectional), typeof(CPosition));
        }

        public DetermineDirectional()
        {
        }

        protected override unsafe void OnCreateForCompiler()
        {
            base.OnCreateForCompiler();
            this.affectedQuery = BuildAffectedQuery(this);
            global::Kitchen.DetermineDirectional.LambdaJob.s_RunWithoutJobSystemDelegateFieldNoBurst = (InternalCompilerInterface.JobChunkRunWithoutJobSystemDelegate) global::Kitchen.DetermineDirectional.LambdaJob.RunWithoutJobSystem;
            this.onUpdateMarker = new ProfilerMarker("OnUpdate_LambdaJob0");
        }

        public static EntityQuery BuildAffectedQuery(ComponentSystemBase componentSystem)
        {
            EntityQueryDesc[] descs = new EntityQueryDesc[1];
            EntityQueryDesc desc = new EntityQueryDesc();
            descs[0] = desc;
            desc.All = new ComponentType[2]
                    {
                        ComponentType.ReadWrite<CAffectedBy>(), ComponentType.ReadOnly<CPosition>()
                    };
            EntityQuery query = componentSystem.GetEntityQuery(descs);
            return query;
        }

        protected override unsafe void OnUpdate()
        {
            using (onUpdateMarker.Auto())
            {
                LambdaDisplayClass displayClass = default;
                // TempJob allocation, so the array can be handed into the job; it is disposed
                // below once the job has run.
                displayClass.effectors = EffectAppliers.ToEntityArray(Allocator.TempJob);
                displayClass.system = this;
                LambdaJob job = default;
                job.ScheduleTimeInitialize(this, ref displayClass);
                // Runs on this thread and returns only after all chunks are done, so the array is
                // out of use when the call returns.
                InternalCompilerInterface.UnsafeRunJobChunk(UnsafeUtility.AddressOf(ref job), affectedQuery,
                    LambdaJob.s_RunWithoutJobSystemDelegateFieldNoBurst);
                job.WriteToDisplayClass(ref displayClass);
                // Must follow the run; disposing any earlier would leave the job reading a freed
                // array.
                displayClass.effectors.Dispose();
            }
        }

        /// <summary>
        /// Carries the effector array and the system into the job; LambdaBody only throws, since
        /// the work is in LambdaJob.OriginalLambdaBody.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct LambdaDisplayClass
        {
            public NativeArray<Entity> effectors;

            public global::Kitchen.DetermineDirectional system;

            internal void LambdaBody(Entity e, ref DynamicBuffer<CAffectedBy> affected_by, in CPosition position)
            {
                LambdaForEachDescriptionConstructionMethods.ThrowCodeGenInvalidMethodCalledException();
            }
        }

        /// <summary>
        /// Managed IJobChunk; it reads applier positions through a read-only CPosition lookup and
        /// writes to each affected entity's CAffectedBy buffer.
        /// </summary>
        [DOTSCompilerGenerated]
        private struct LambdaJob : IJobChunk
        {
            public NativeArray<Entity> effectors;

            public DetermineDirectional system;

            [ReadOnly]
            [NoAlias]
            private ComponentDataFromEntity<CPosition> _ComponentDataFromEntity_CPosition_0;

            private LambdaParameterValueProviders _lambdaParameterValueProviders;

            [NativeDisableUnsafePtrRestriction]
            private unsafe LambdaParameterValueProviders.Runtimes* _runtimes;

            internal static InternalCompilerInterface.JobChunkRunWithoutJobSystemDelegate s_RunWithoutJobSystemDelegateFieldNoBurst;

            /// <summary>
            /// Every applier is checked against every affected entity, so the cost grows with their
            /// product; with 10 appliers and 50 affected entities, the loop body runs 500 times.
            /// </summary>
            internal void OriginalLambdaBody(Entity e, ref DynamicBuffer<CAffectedBy> affected_by, in CPosition position)
            {
                for (int i = 0; i < this.effectors.Length; i++)
                {
                    Entity entity = this.effectors[i];
                    CPosition effector = this._ComponentDataFromEntity_CPosition_0[entity];
                    // Worked case: if pos is (2, 0, 4), an affected entity at (2, 0, 4.2) differs
                    // by at most 0.2 on any axis and passes the 0.25 test, while one at (3, 0, 4)
                    // differs by 1 and is skipped.
                    Vector3 pos = effector.Forward(1f) + effector.Position;

                    if (((Vector3)position - pos).Chebyshev() > 0.25f)
                    {
                        continue;
                    }

                    // The rooms must match, so an effect never reaches into another room.
                    int affectedRoom = system.TileManager.GetRoom((IntVector3)position);
                    int effectorRoom = system.TileManager.GetRoom((IntVector3)effector);
                    if (affectedRoom == effectorRoom)
                    {
                        // Appends without checking for an existing entry, so an entity reached by
                        // several appliers gets one entry per applier.
                        affected_by.Add(entity);
                    }
                }
            }

            /// <summary>
            /// Called from ScheduleTimeInitialize before the run.
            /// </summary>
            public void ReadFromDisplayClass(ref LambdaDisplayClass displayClass)
            {
                effectors = displayClass.effectors;
                system = displayClass.system;
            }

            /// <summary>
            /// Called by OnUpdate after the run, before the array is disposed.
            /// </summary>
            public void WriteToDisplayClass(ref LambdaDisplayClass displayClass)
            {
                displayClass.effectors = effectors;
                displayClass.system = system;
            }


            /// <summary>
            /// For each index from 0 to chunk.Count - 1, the buffer is fetched into a local so it
            /// can be passed by ref along with the entity and position.
            /// </summary>
            private void IterateEntities(ref ArchetypeChunk chunk, ref LambdaParameterValueProviders.Runtimes runtimes)
            {
                int count = chunk.Count;
                for (int j = 0; j < count; j++)
                {
                    DynamicBuffer<CAffectedBy> affectedBy = runtimes.runtime_affected_by.For(j);
                    this.OriginalLambdaBody(runtimes.runtime_e.For(j), ref affectedBy,
                                                     in runtimes.runtime_position.For(j));
                }
            }

            /// <summary>
            /// Sets the providers first, then copies the effectors and the system from
            /// displayClass, then takes the CPosition lookup read-only.
            /// </summary>
            public void ScheduleTimeInitialize(DetermineDirectional componentSystem, ref LambdaDisplayClass displayClass)
            {
                _lambdaParameterValueProviders.ScheduleTimeInitialize(componentSystem);
                ReadFromDisplayClass(ref displayClass);

                _ComponentDataFromEntity_CPosition_0 = componentSystem.GetComponentDataFromEntity<CPosition>(isReadOnly: true);
            }

            public void Execute(ArchetypeChunk chunk, int chunkIndex, int firstEntityIndex)
            {
                LambdaParameterValueProviders.Runtimes runtimes = _lambdaParameterValueProviders.PrepareToExecuteOnEntitiesInMethod(ref chunk, chunkIndex, firstEntityIndex);
                IterateEntities(ref chunk, ref runtimes);
            }

            [MonoPInvokeCallback(typeof(InternalCompilerInterface.JobChunkRunWithoutJobSystemDelegate))]
            public static unsafe void RunWithoutJobSystem(ArchetypeChunkIterator* archetypeChunkIterator, void* jobData)
            {
                InternalCompilerInterface.RunJobChunk(ref UnsafeUtility.AsRef<LambdaJob>(jobData), ref *archetypeChunkIterator);
            }

            /// <summary>
            /// The entity and position providers are read-only, while the CAffectedBy buffer
            /// provider is set up writable.
            /// </summary>
            private unsafe struct LambdaParameterValueProviders
            {
                [ReadOnly]
                private LambdaParameterValueProvider_Entity forParameter_e;

                private LambdaParameterValueProvider_DynamicBuffer<CAffectedBy> forParameter_affected_by;

                [ReadOnly]
                private LambdaParameterValueProvider_IComponentData<CPosition> forParameter_position;

                public void ScheduleTimeInitialize(DetermineDirectional componentSystem)
                {
                    this.forParameter_e.ScheduleTimeInitialize(componentSystem, isReadOnly: true);
                    this.forParameter_affected_by.ScheduleTimeInitialize(componentSystem, isReadOnly: false);
                    this.forParameter_position.ScheduleTimeInitialize(componentSystem, isReadOnly: true);
                }

                public LambdaParameterValueProviders.Runtimes PrepareToExecuteOnEntitiesInMethod(ref ArchetypeChunk p0, int p1, int p2)
                {
                    LambdaParameterValueProviders.Runtimes result = default(LambdaParameterValueProviders.Runtimes);
                    result.runtime_e = this.forParameter_e.PrepareToExecuteOnEntitiesIn(ref p0);
                    result.runtime_affected_by = this.forParameter_affected_by.PrepareToExecuteOnEntitiesIn(ref p0);
                    result.runtime_position = this.forParameter_position.PrepareToExecuteOnEntitiesIn(ref p0);
                    return result;
                }

                public struct Runtimes
                {
                    public LambdaParameterValueProvider_Entity.Runtime runtime_e;

                    public LambdaParameterValueProvider_DynamicBuffer<CAffectedBy>.Runtime runtime_affected_by;

                    public LambdaParameterValueProvider_IComponentData<CPosition>.Runtime runtime_position;
                }
            }
        }
    }
}
