/*
 * Checks two linked views driven by TestWorld updates. The dish indicator writes a dish's name and
 * difficulty stars only when its CDishInfo changes. The event indicator plays the matching
 * animator state and sound, then ignores events once it has been deleted.
 */
using System.Collections.Generic;
using Kitchen.Components;
using KitchenData;
using TMPro;
using Unity.Entities;
using UnityEngine;
using Xunit;

namespace Kitchen.Tests;

public class ViewTests
{
    [Fact]
    public void DishIndicatorShowsTheDishAndItsDifficultyOnChangeOnly()
    {
        GameData.Main = new GameData(new[] { new Dish { ID = 5, Name = "Soup", Difficulty = 3 } });
        var w = new TestWorld();
        var go = new GameObject();
        TextMeshPro title = go.AddComponent<TextMeshPro>(), difficulty = go.AddComponent<TextMeshPro>();
        // Scene.Wire returns the object it was given, so the nested calls fill Title and
        // Difficulty on the same view.
        var view = Scene.Wire(Scene.Wire(go.AddComponent<DishIndicatorView>(), "Title", title), "Difficulty", difficulty);
        var link = new CLinkedView { Identity = 101 };
        view.Link(link);
        Entity e = w.Make(link, new CDishInfo { Dish = 5 });
        w.Update<DishIndicatorView.UpdateView>();
        Assert.Equal("Soup", title.text);
        string star = "<sprite name=\"star\" >", black = "<sprite name=\"star\" color=#000000>";
        // Difficulty 3 gives three plain stars followed by two black stars, five in all.
        Assert.Equal($"<nobr>Difficulty <cspace=0.2em>{star}{star}{star}{black}{black}</cspace></nobr>", difficulty.text);

        // The text is overwritten and the view updated without changing CDishInfo, which proves
        // the view rewrites only on change.
        title.text = "unchanged";
        w.Update<DishIndicatorView.UpdateView>();
        Assert.Equal("unchanged", title.text);
        w.Set(e, new CDishInfo { Dish = 6 });
        w.Update<DishIndicatorView.UpdateView>();
        // Dish 6 is not in GameData, so the title falls back to a question mark and the difficulty
        // line is empty.
        Assert.Equal(("?", ""), (title.text, difficulty.text));
    }

    [Fact]
    public void EventIndicatorPlaysTheEventAndIsDeletedOnItsNextUpdate()
    {
        var w = new TestWorld();
        var go = new GameObject();
        Animator animator = go.AddComponent<Animator>();
        animator.States.Add("Alert");
        AudioSource source = go.AddComponent<AudioSource>();
        SingleSoundSource sound = Scene.Wire(go.AddComponent<SingleSoundSource>(), "Source", source);
        var clip = new AudioClip();
        // Both clips are for Alert, and the assertions expect the first match to be the one
        // played.
        var sounds = new List<EventIndicatorView.EventSoundClip>
        {
            new EventIndicatorView.EventSoundClip { Event = EventType.Alert, Audio = Scene.Wire(new AudioAsset(), "Clip", clip) },
            new EventIndicatorView.EventSoundClip { Event = EventType.Alert, Audio = Scene.Wire(new AudioAsset(), "Clip", new AudioClip()) }
        };
        var view = go.AddComponent<EventIndicatorView>();
        Scene.Wire(Scene.Wire(Scene.Wire(view, "Animator", animator), "Sound", sound), "Sounds", sounds);
        var link = new CLinkedView { Identity = 102 };
        view.Link(link);
        Entity e = w.Make(link, new CEventIndicator { Event = EventType.Alert });
        w.Update<EventIndicatorView.UpdateView>();
        Assert.Equal(Animator.StringToHash("Alert"), animator.CurrentState);
        Assert.Same(clip, source.clip);
        Assert.True(source.isPlaying);

        // Delete followed by Update removes the view. Clearing the clip afterwards makes any later
        // playback visible, and the None then Alert change would otherwise count as a fresh event.
        go.SendMessage("Delete");
        go.SendMessage("Update");
        source.clip = null;
        w.Set(e, new CEventIndicator { Event = EventType.None });
        w.Update<EventIndicatorView.UpdateView>();
        w.Set(e, new CEventIndicator { Event = EventType.Alert });
        w.Update<EventIndicatorView.UpdateView>();
        Assert.Null(source.clip);
    }
}
