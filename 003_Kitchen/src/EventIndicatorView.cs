/*
 * Plays an animation and a chime on a linked view when an event indicator's event changes.
 * UpdateView runs over entities that have both CLinkedView and CEventIndicator, and sends the
 * event as ViewData. UpdateData keeps the last received data so it can tell whether the event
 * changed. On a change it plays the Animator state named after the event, if that state exists. It
 * then plays the sound from the first Sounds entry that matches the event. Removal is deferred:
 * Delete only raises a flag, and the next Update performs the removal.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Kitchen.Components;
using MessagePack;
using Unity.Collections;
using Unity.Entities;
using UnityEngine;

namespace Kitchen
{
    [Serializable]
    public class EventIndicatorView : UpdatableObjectView<EventIndicatorView.ViewData>
    {
        public struct EventSoundClip
        {
            public EventType Event;
            public KitchenData.IAudioAsset Audio;
        }
        
        [Header("References")]
        [SerializeField] SingleSoundSource Sound;
        [SerializeField] List<EventSoundClip> Sounds = new List<EventSoundClip>();
        [SerializeField] Animator Animator;

        [Header("State")] 
        ViewData Data;
        
        bool MarkForDeletion;

        public override void Initialise()
        {
            base.Initialise();
            // Evaluates the animator at zero elapsed time, so its starting state is applied
            // straight away instead of waiting for the first frame tick.
            Animator.Update(0);
        }

        void Update()
        {
            // Removal happens here, in the frame loop, rather than inside Delete itself.
            if (MarkForDeletion)
                Remove();
        }

        [UsedImplicitly]
        void Delete()
        {
            MarkForDeletion = true;
        }
        
        protected override void UpdateData(ViewData view_data)
        {
            // Data starts as the default struct, so the first event equal to default(EventType)
            // triggers no animation.
            ViewData Old = Data;
            Data = view_data;
            
            if(Old.Event != Data.Event)
            {
                // The state is looked up by the event's enum name hashed. Events that have no
                // state with that name on layer 0 are skipped, so Play is never called for them.
                int stateHash = Animator.StringToHash(view_data.Event.ToString());
                if(Animator.HasState(0, stateHash))
                    Animator.Play(stateHash);
            }
            
            // The sound is not gated on the event changing, and the break means only the first
            // matching entry plays.
            foreach (EventSoundClip clip in Sounds)
            {
                if (clip.Event != view_data.Event)
                    continue;
                Sound.Configure(SoundCategory.MechanicalChime, clip.Audio.GetClip);
                Sound.Play();
                break;
            }
        }

        [Serializable]
        [MessagePackObject(false)]
        public struct ViewData : IViewData.ICheckForChanges<ViewData>
        {
            [Key(0)] public EventType Event;

            public bool IsChangedFrom(ViewData check)
            {
                return Event != check.Event;
            }
        }

        public class UpdateView : IncrementalViewSystemBase<ViewData>
        {
            protected override void OnUpdate()
            {
                Entities
                    .WithoutBurst()
                    .ForEach((Entity entity, int entityInQueryIndex, in CLinkedView linked_view, in CEventIndicator event_indicator) =>
                    {
                        SendUpdate(linked_view, new ViewData() { Event = event_indicator.Event });
                    }).Run();
            }
        }
    }
}
