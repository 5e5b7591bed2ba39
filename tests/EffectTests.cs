/*
 * Tests the effect pipeline. Effect creators held on tables become attached effect entities,
 * effects whose parent is gone are removed, and the Determine systems fill each CAffectedBy buffer
 * according to the applier's range: self, table set, global or directional. Most tests drive a
 * single system on a TestWorld and read the buffers through Affecting. The last test registers the
 * systems in the root groups and runs whole frames, so it also depends on their order. Tests that
 * need an Effect definition replace the static GameData.Main before building the world.
 */
using System.Linq;
using KitchenData;
using Unity.Entities;
using UnityEngine;
using Xunit;

namespace Kitchen.Tests;

public class EffectTests
{
    /// <summary>
    /// Copies the CAffectedBy buffer into an array so it can be compared with Assert.Equal; each
    /// element is cast to the Entity it wraps.
    /// </summary>
    static Entity[] Affecting(TestWorld w, Entity e)
    {
        DynamicBuffer<CAffectedBy> buffer = w.EM.GetBuffer<CAffectedBy>(e);
        return Enumerable.Range(0, buffer.Length).Select(i => (Entity)buffer[i]).ToArray();
    }

    [Fact]
    public void EffectsWhoseParentIsNoApplianceAreDestroyed()
    {
        var w = new TestWorld();
        Entity appliance = w.Make(typeof(CAppliance)), gone = w.Make(typeof(CAppliance));
        Entity kept = w.Make(new CAttachedEffect { Parent = appliance });
        // The parent here exists but has no CAppliance.
        Entity orphan = w.Make(new CAttachedEffect { Parent = w.Make() });
        Entity lost = w.Make(new CAttachedEffect { Parent = gone });
        // Destroying the parent after the effect is made covers a parent reference that points at
        // nothing.
        w.EM.DestroyEntity(gone);
        w.Update<CleanOrphanedEffects>();
        Assert.Equal(new[] { true, false, false }, new[] { kept, orphan, lost }.Select(w.EM.Exists));
    }

    [Fact]
    public void HeldEffectCreatorsBecomeEffectsOnTheirTableSet()
    {
        // Effect 7 uses the table-set range, and the created effect entity must carry that range
        // as a component.
        GameData.Main = new GameData(new[] { new Effect { ID = 7, EffectRange = new CEffectRangeTableSet() } });
        var w = new TestWorld();
        Entity set = w.Make(typeof(CTableSetParts));
        // Builds one table in the set; besides CPartOfTableSet, the table must be listed in the
        // set's CTableSetParts buffer, through which an effect reaches the other tables.
        Entity Table(float x, params object[] more)
        {
            Entity table = w.Make(new CPartOfTableSet { TableSet = set }, typeof(CAttachments), new CPosition(new Vector3(x, 0, 0)), new CItemHolder());
            foreach (object c in more)
                w.Add(table, c);
            w.EM.GetBuffer<CTableSetParts>(set).Add(table);
            return table;
        }
        Entity first = Table(1), second = Table(2), noBonuses = Table(3, typeof(CNoAttachedBonuses)), noConsumables = Table(4, typeof(CNoTableConsumables));
        Entity Creator(Entity table, int source = 7, bool multiple = false) =>
            w.Make(new CEffectCreator { Source = source, AffectTables = true, AllowMultiple = multiple }, new CHeldBy { Holder = table });

        // A single creator held on the first table is consumed: the item is destroyed, the holder
        // is emptied, and one effect entity is added to the attachments of both tables in the set.
        Entity item = Creator(first);
        w.Update<CreateAttachedEffects>();
        Assert.False(w.EM.Exists(item));
        Assert.Equal(Entity.Null, w.Get<CItemHolder>(first).HeldItem);
        Entity effect = (Entity)w.EM.GetBuffer<CAttachments>(second)[0];
        Assert.Equal(effect, (Entity)w.EM.GetBuffer<CAttachments>(first)[0]);
        Assert.Equal(new CAttachedEffect { Parent = first, Source = 7 }, w.Get<CAttachedEffect>(effect));
        // The effect takes the position of the table that held the creator, which is x = 1.
        Assert.Equal(1f, w.Get<CPosition>(effect).Position.x);
        Assert.True(w.Has<CAppliesEffect>(effect) && w.Has<CEffectRangeTableSet>(effect) && w.Has<CAffectedBy>(effect));
        // Making an effect also leaves an SRequireEffectUpdate singleton behind.
        Assert.True(w.World.GetOrCreateSystem<CreateAttachedEffects>().HasSingleton<SRequireEffectUpdate>());

        // All four creators stay in place. The second table already carries an effect and does not
        // allow multiple, the next two tables carry CNoAttachedBonuses or CNoTableConsumables, and
        // source 99 has no entry in GameData.
        Entity[] refused = { Creator(second), Creator(noBonuses), Creator(noConsumables), Creator(second, source: 99) };
        // The update runs inside a LogCapture, which collects any messages it writes.
        using (new LogCapture())
            w.Update<CreateAttachedEffects>();
        Assert.All(refused, e => Assert.True(w.EM.Exists(e)));
        // With AllowMultiple set, the second table takes another effect; because the range is the
        // table set, the first table now holds two attachments as well.
        Entity another = Creator(second, multiple: true);
        w.Update<CreateAttachedEffects>();
        Assert.False(w.EM.Exists(another));
        Assert.Equal(2, w.EM.GetBuffer<CAttachments>(first).Length);
    }

    [Fact]
    public void SelfAndTableSetRangesAffectTheirOwnEntity()
    {
        var w = new TestWorld();
        Entity self = w.Make(typeof(CEffectRangeSelf), typeof(CAffectedBy));
        Entity set = w.Make(typeof(CEffectRangeTableSet), typeof(CAffectedBy));
        Entity global = w.Make(typeof(CEffectRangeGlobal), typeof(CAffectedBy));
        // DetermineSelf lists the entity itself for both the self and the table-set ranges, and
        // leaves the global-range entity's buffer empty.
        w.Update<DetermineSelf>();
        Assert.Equal(new[] { self }, Affecting(w, self));
        Assert.Equal(new[] { set }, Affecting(w, set));
        Assert.Empty(Affecting(w, global));
    }

    [Fact]
    public void GlobalAppliersAffectEveryone()
    {
        var w = new TestWorld();
        Entity one = w.Make(typeof(CAppliesEffect), typeof(CEffectRangeGlobal));
        Entity two = w.Make(typeof(CAppliesEffect), typeof(CEffectRangeGlobal), typeof(CAffectedBy));
        // This entity has the global range but no CAppliesEffect, so it is not an applier and must
        // not be listed.
        w.Make(typeof(CEffectRangeGlobal));
        Entity affected = w.Make(typeof(CAffectedBy));
        w.Update<DetermineGlobal>();
        Assert.Equal(new[] { one, two }, Affecting(w, affected));
        // An applier with its own CAffectedBy is affected by itself too; the entries come in the
        // order the test made the appliers.
        Assert.Equal(new[] { one, two }, Affecting(w, two));
    }

    [Fact]
    public void DirectionalAppliersAffectTheTileInFrontInTheirRoom()
    {
        var w = new TestWorld();
        // A position built from a vector alone faces +z, so an applier at (0,0,0) has the tile
        // (0,0,1) in front of it.
        Entity Applier(float x) => w.Make(typeof(CAppliesEffect), typeof(CEffectRangeDirectional), new CPosition(new Vector3(x, 0, 0)));
        Entity Affected(float x, float z) => w.Make(typeof(CAffectedBy), new CPosition(new Vector3(x, 0, z)));
        Entity applier = Applier(0);
        Applier(5);
        Entity inFront = Affected(0, 1), beside = Affected(1, 0), behindWall = Affected(5, 1);
        // Only (5,0,1) is moved to room 2, so the applier at x = 5 faces a tile in another room
        // and affects nothing; (1,0,0) is beside the first applier, not in front of it.
        w.World.GetOrCreateSystem<TileManager>().SetRoom(new IntVector3(5, 0, 1), 2);
        w.Update<DetermineDirectional>();
        Assert.Equal(new[] { applier }, Affecting(w, inFront));
        Assert.Empty(Affecting(w, beside));
        Assert.Empty(Affecting(w, behindWall));
    }

    [Fact]
    public void EachFrameMakesEffectsThenResetsAndDeterminesThemAgain()
    {
        GameData.Main = new GameData(new[] { new Effect { ID = 7, EffectRange = new CEffectRangeSelf() } });
        var w = new TestWorld();
        // Registers the listed systems in the default root groups, so their order within
        // SimulationSystemGroup comes from the groups rather than from the test.
        DefaultWorldInitialization.AddSystemsToRootLevelSystemGroups(w.World,
            new[] { typeof(DetermineSelf), typeof(DetermineEffectsGroup), typeof(ResetEffects), typeof(EffectsGroup), typeof(CreateAttachedEffects) });
        Entity set = w.Make(typeof(CTableSetParts));
        Entity table = w.Make(new CPartOfTableSet { TableSet = set }, typeof(CAttachments), new CPosition(), new CItemHolder());
        w.EM.GetBuffer<CTableSetParts>(set).Add(table);
        w.Make(new CEffectCreator { Source = 7, AffectTables = true }, new CHeldBy { Holder = table });
        var frame = w.World.GetOrCreateSystem<SimulationSystemGroup>();
        frame.Update();
        // The second frame resets and determines again over an effect that already exists, and the
        // effect must still list itself exactly once.
        frame.Update();
        Entity effect = w.EM.GetBuffer<CAttachments>(table)[0];
        Assert.Equal(new[] { effect }, Affecting(w, effect));
    }
}
