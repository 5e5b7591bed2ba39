/*
 * Turns held effect creators into attached effect entities. Each update runs LambdaJob once over
 * entities with CEffectCreator and CHeldBy. For a creator whose holder belongs to a table set and
 * passes the checks, the job records several changes in a command buffer. It makes a new effect
 * entity placed at the holder, destroys the creator, clears the holder's CItemHolder, and appends
 * the new entity to the CAttachments buffer of every part of that table set. The job reports
 * through made_effect, which travels back through LambdaDisplayClass so OnUpdate can create an
 * SRequireEffectUpdate entity when none exists.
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
    [UpdateInGroup(typeof(EffectsGroup), OrderFirst = true)]
    [UpdateBefore(typeof(ResetEffects))]
    public class CreateAttachedEffects : GameSystemBase
    {
        /// <summary>
        /// Entities holding both CEffectCreator and CHeldBy, matched read-only.
        /// </summary>
        private EntityQuery effectCreatorsQuery;

        private ProfilerMarker onUpdateMarker;

        /// <summary>
        /// Query for SRequireEffectUpdate, used only for its IsEmpty check, so OnUpdate creates
        /// such an entity only when none exists.
        /// </summary>
        [ReadOnly]
        private EntityQuery _SingletonEntityQuery_SRequireEffectUpdate_1;

        public CreateAttachedEffects()
        {
        }

        /// <summary>
        /// Only the managed delegate is stored here, and OnUpdate always uses it; the job keeps a
        /// reference to this system object and calls its methods.
        /// </summary>
        protected override unsafe void OnCreateForCompiler()
        {
            base.OnCreateForCompiler();
            this.effectCreatorsQuery = BuildEffectCreatorsQuery(this);
            global::Kitchen.CreateAttachedEffects.LambdaJob.s_RunWithoutJobSystemDelegateFieldNoBurst = (InternalCompilerInterface.JobChunkRunWithoutJobSystemDelegate) global::Kitchen.CreateAttachedEffects.LambdaJob.RunWithoutJobSystem;
            this.onUpdateMarker = new ProfilerMarker("OnUpdate_LambdaJob0");
            this._SingletonEntityQuery_SRequireEffectUpdate_1 = GetEntityQuery(ComponentType.ReadOnly<SRequireEffectUpdate>());
        }

        /// <summary>
        /// One EntityQueryDesc with CEffectCreator and CHeldBy, both read-only, in All;
        /// GetEntityQuery registers it with the system.
        /// </summary>
        public static EntityQuery BuildEffectCreatorsQuery(ComponentSystemBase componentSystem)
        {
            EntityQueryDesc[] descs = new EntityQueryDesc[1];
            EntityQueryDesc desc = new EntityQueryDesc();
            descs[0] = desc;
            desc.All = new ComponentType[2]
                    {
                        ComponentType.ReadOnly<CEffectCreator>(), ComponentType.ReadOnly<CHeldBy>()
                    };
            EntityQuery query = componentSystem.GetEntityQuery(descs);
            return query;
        }

        protected override unsafe void OnUpdate()
        {
            using (onUpdateMarker.Auto())
            {
                LambdaDisplayClass displayClass = default;
                displayClass.system = this;
                displayClass.ecb = EntityManager.CreateCommandBuffer();
                LambdaJob job = default;
                // Copies the system, the buffer and made_effect (false, from default) into the
                // job, and fills the four lookups.
                job.ScheduleTimeInitialize(this, ref displayClass);
                // Runs the job on the query's chunks on this thread through the managed delegate
                // before returning.
                InternalCompilerInterface.UnsafeRunJobChunk(UnsafeUtility.AddressOf(ref job), effectCreatorsQuery,
                    LambdaJob.s_RunWithoutJobSystemDelegateFieldNoBurst);
                // Brings made_effect back; without this copy, the flag set inside the job would
                // never reach the check below.
                job.WriteToDisplayClass(ref displayClass);
                Set(EntityManager, displayClass.ecb);
                // A new effect asks for the effects to be worked out again.
                if (displayClass.made_effect && _SingletonEntityQuery_SRequireEffectUpdate_1.IsEmpty)
                    EntityManager.CreateEntity(typeof(SRequireEffectUpdate));
            }
        }

        /// <summary>
        /// Carries the system, the buffer and made_effect into and out of the job; LambdaBody
        /// itself only throws, since the per-entity work is in LambdaJob.OriginalLambdaBody.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct LambdaDisplayClass
        {
            public global::Kitchen.CreateAttachedEffects system;

            public EntityCommandBuffer ecb;

            public bool made_effect;

            internal void LambdaBody(Entity e, in CEffectCreator creator, in CHeldBy held_by)
            {
                LambdaForEachDescriptionConstructionMethods.ThrowCodeGenInvalidMethodCalledException();
            }
        }

        /// <summary>
        /// Managed IJobChunk with lookups for CNoAttachedBonuses, CAttachments, CAttachedEffect and
        /// CPosition; the CAttachments lookup is writable and the others are read-only.
        /// </summary>
        [DOTSCompilerGenerated]
        private struct LambdaJob : IJobChunk
        {
            public CreateAttachedEffects system;

            public EntityCommandBuffer ecb;

            /// <summary>
            /// Starts false and becomes true the first time an effect entity is recorded; it is not
            /// reset during a run.
            /// </summary>
            public bool made_effect;

            [NoAlias]
            [ReadOnly]
            private ComponentDataFromEntity<CNoAttachedBonuses> _ComponentDataFromEntity_CNoAttachedBonuses_0;

            [NoAlias]
            private BufferFromEntity<CAttachments> _BufferFromEntity_CAttachments_1;

            [NoAlias]
            [ReadOnly]
            private ComponentDataFromEntity<CAttachedEffect> _ComponentDataFromEntity_CAttachedEffect_2;

            [ReadOnly]
            [NoAlias]
            private ComponentDataFromEntity<CPosition> _ComponentDataFromEntity_CPosition_3;

            private LambdaParameterValueProviders _lambdaParameterValueProviders;

            [NativeDisableUnsafePtrRestriction]
            private unsafe LambdaParameterValueProviders.Runtimes* _runtimes;

            internal static InternalCompilerInterface.JobChunkRunWithoutJobSystemDelegate s_RunWithoutJobSystemDelegateFieldNoBurst;

            /// <summary>
            /// Leaves the creator untouched in several cases: when the holder has
            /// CNoAttachedBonuses, when the creator does not affect tables, when the holder is not
            /// part of a table set, or when the holder has CNoTableConsumables.
            /// </summary>
            internal void OriginalLambdaBody(Entity e, in CEffectCreator creator, in CHeldBy held_by)
            {
                if (_ComponentDataFromEntity_CNoAttachedBonuses_0.HasComponent(held_by.Holder))
                {
                    return;
                }


                CPartOfTableSet tablesSet;
                // Require fills tablesSet only when it returns true; when AffectTables is false,
                // the call is skipped altogether.
                if (creator.AffectTables && this.system.Require(held_by.Holder, out tablesSet))
                {
                    if (this.system.Has<CNoTableConsumables>(held_by.Holder))
                    {
                        return;
                    }

                    // The indexer needs the holder to carry a CAttachments buffer; here it is read
                    // only to look for duplicates.
                    var attachments = this._BufferFromEntity_CAttachments_1[held_by.Holder];
                    // When AllowMultiple is false, any attachment of the holder that is an
                    // attached effect with the same Source stops this creator. For example, a
                    // holder already linked to an effect from Source X ignores a second creator
                    // for X, while a creator for Y still goes ahead.
                    if (!creator.AllowMultiple)
                    {
                        foreach (var attachment in attachments)
                        {
                            if (_ComponentDataFromEntity_CAttachedEffect_2.HasComponent(attachment))
                            {
                                var attached = _ComponentDataFromEntity_CAttachedEffect_2[attachment];
                                if (attached.Source == creator.Source)
                                {
                                    return;
                                }
                            }
                        }
                    }

                    // When the Source has no Effect data, nothing is recorded and the creator
                    // entity remains, so it is met again on the next update.
                    if (GameData.Main.TryGet(creator.Source, out Effect data, true))
                    {
                        // Created through the command buffer, like every other change here,
                        // because the job is still iterating chunks.
                        Entity created = ecb.CreateEntity();
                        EffectHelpers.AddApplianceEffectComponents(ecb, created, data);
                        EffectHelpers.AddAttachedEffectComponents(ecb, created, data);

                        // Copies the holder's CPosition, so the holder must have one.
                        ecb.AddComponent(created, new CPosition(_ComponentDataFromEntity_CPosition_3[held_by.Holder]));
                        ecb.AddComponent(created, new CAttachedEffect()
                        {
                            Parent = held_by.Holder,
                            Source = creator.Source
                        });

                        // The creator is destroyed and the holder's CItemHolder is set to its
                        // default value.
                        ecb.DestroyEntity(e);
                        ecb.SetComponent(held_by.Holder, default(CItemHolder));
                        made_effect = true;
                        
                        DynamicBuffer<CTableSetParts> buffer;
                        // Appends the new entity to the CAttachments of each entity listed in the
                        // table set's CTableSetParts; if that buffer is missing, the effect is
                        // still created but attached to no part.
                        if (system.RequireBuffer(tablesSet.TableSet, out buffer))
                        {
                            foreach (var part in buffer)
                            {
                                ecb.AppendToBuffer(part, (CAttachments)created);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Called from ScheduleTimeInitialize before the run.
            /// </summary>
            public void ReadFromDisplayClass(ref LambdaDisplayClass displayClass)
            {
                system = displayClass.system;
                ecb = displayClass.ecb;
                made_effect = displayClass.made_effect;
            }

            /// <summary>
            /// Called by OnUpdate after the run, so made_effect reaches the display class.
            /// </summary>
            public void WriteToDisplayClass(ref LambdaDisplayClass displayClass)
            {
                displayClass.system = system;
                displayClass.ecb = ecb;
                displayClass.made_effect = made_effect;
            }
            
            /// <summary>
            /// Walks indices 0 to chunk.Count - 1, passing each entity with its CEffectCreator and
            /// CHeldBy.
            /// </summary>
            private void IterateEntities(ref ArchetypeChunk chunk, ref LambdaParameterValueProviders.Runtimes runtimes)
            {
                int count = chunk.Count;
                for (int j = 0; j < count; j++)
                {
                    OriginalLambdaBody(runtimes.runtime_e.For(j), in runtimes.runtime_creator.For(j),
                                        in runtimes.runtime_held_by.For(j));
                }
            }

            /// <summary>
            /// The CAttachments lookup is taken writable, with no isReadOnly argument, while the
            /// other three are read-only.
            /// </summary>
            public void ScheduleTimeInitialize(CreateAttachedEffects componentSystem, ref LambdaDisplayClass displayClass)
            {
                _lambdaParameterValueProviders.ScheduleTimeInitialize(componentSystem);
                ReadFromDisplayClass(ref displayClass);

                _ComponentDataFromEntity_CNoAttachedBonuses_0 = componentSystem.GetComponentDataFromEntity<CNoAttachedBonuses>(isReadOnly: true);
                _BufferFromEntity_CAttachments_1 = componentSystem.GetBufferFromEntity<CAttachments>();
                _ComponentDataFromEntity_CAttachedEffect_2 = componentSystem.GetComponentDataFromEntity<CAttachedEffect>(isReadOnly: true);
                _ComponentDataFromEntity_CPosition_3 = componentSystem.GetComponentDataFromEntity<CPosition>(isReadOnly: true);
            }

            /// <summary>
            /// The providers use only the chunk; chunkIndex and firstEntityIndex are passed along
            /// unused.
            /// </summary>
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
            /// Providers for the entity, CEffectCreator and CHeldBy parameters, all read-only.
            /// </summary>
            private unsafe struct LambdaParameterValueProviders
            {
                [ReadOnly]
                private LambdaParameterValueProvider_Entity forParameter_e;

                [ReadOnly]
                private LambdaParameterValueProvider_IComponentData<CEffectCreator> forParameter_creator;

                [ReadOnly]
                private LambdaParameterValueProvider_IComponentData<CHeldBy> forParameter_held_by;

                public void ScheduleTimeInitialize(CreateAttachedEffects componentSystem)
                {
                    this.forParameter_e.ScheduleTimeInitialize(componentSystem, isReadOnly: true);
                    this.forParameter_creator.ScheduleTimeInitialize(componentSystem, isReadOnly: true);
                    this.forParameter_held_by.ScheduleTimeInitialize(componentSystem, isReadOnly: true);
                }

                public LambdaParameterValueProviders.Runtimes PrepareToExecuteOnEntitiesInMethod(ref ArchetypeChunk p0, int p1, int p2)
                {
                    LambdaParameterValueProviders.Runtimes result = default(LambdaParameterValueProviders.Runtimes);
                    result.runtime_e = this.forParameter_e.PrepareToExecuteOnEntitiesIn(ref p0);
                    result.runtime_creator = this.forParameter_creator.PrepareToExecuteOnEntitiesIn(ref p0);
                    result.runtime_held_by = this.forParameter_held_by.PrepareToExecuteOnEntitiesIn(ref p0);
                    return result;
                }

                public struct Runtimes
                {
                    public LambdaParameterValueProvider_Entity.Runtime runtime_e;

                    public LambdaParameterValueProvider_IComponentData<CEffectCreator>.Runtime runtime_creator;

                    public LambdaParameterValueProvider_IComponentData<CHeldBy>.Runtime runtime_held_by;
                }
            }
        }
    }
}
