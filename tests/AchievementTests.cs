/*
 * Tests achievement systems by running one system update at a time on a TestWorld and checking
 * whether the achievement's identifier appears in the static AchievementManager.Unlocked set. Each
 * test first builds the entities an achievement looks for and shows that it stays locked while one
 * piece is missing. It then adds that piece and shows that the achievement unlocks. A nested test
 * achievement exercises the end-of-day base class, whose data is counted during the day and judged
 * at night.
 */
using Unity.Entities;
using KitchenData;
using Xunit;

namespace Kitchen.Tests;

public class AchievementTests
{
    /// <summary>
    /// Unlocked is static and shared by every test, so the identifier is removed before the single
    /// update; a true result therefore means this update alone unlocked it.
    /// </summary>
    static bool Unlocks<T>(TestWorld w, string identifier) where T : AchievementManager
    {
        AchievementManager.Unlocked.Remove(identifier);
        w.Update<T>();
        return AchievementManager.Unlocked.Contains(identifier);
    }

    [Fact]
    public void OhNoNeedsABurningChairAtAWaitingGroupsTable()
    {
        var w = new TestWorld();
        Entity group = w.Make();
        Entity table = w.Make(typeof(CTablePlace), new COccupiedByGroup { Group = group });
        w.EM.GetBuffer<CTablePlace>(table).Add(new CTablePlace { Chair = w.Make() });
        w.EM.GetBuffer<CTablePlace>(table).Add(new CTablePlace { Chair = w.Make(typeof(CIsOnFire)) });
        // The burning chair at an occupied table is not enough: nothing unlocks until the
        // occupying group also has CPatience.
        Assert.False(Unlocks<AchievementOhNo>(w, "OH_NO"));
        w.Add(group, typeof(CPatience));
        Assert.True(Unlocks<AchievementOhNo>(w, "OH_NO"));
    }

    [Fact]
    public void SafetyLastNeedsCrocsAndTheSharpKnifeOnOnePlayer()
    {
        var w = new TestWorld();
        Entity Player(PlayerShoe shoe, int tool) => w.Make(typeof(CPlayer), new CPlayerCosmetics { Shoe = shoe },
            new CToolUser { CurrentTool = w.Make(new CItem { ID = tool }) });
        Player(PlayerShoe.Crocs, 1);
        Entity knifeHolder = Player(PlayerShoe.Trainers, AssetReference.SharpKnife);
        // This Crocs player has a default CToolUser and holds no tool, so it must neither unlock
        // the achievement nor break the check.
        w.Make(typeof(CPlayer), new CPlayerCosmetics { Shoe = PlayerShoe.Crocs }, new CToolUser());
        // So far the Crocs and the sharp knife sit on different players, which must not count.
        Assert.False(Unlocks<AchievementSafetyLast>(w, "SAFETY_LAST"));
        // Putting the knife holder in Crocs brings both requirements onto one player.
        w.Set(knifeHolder, new CPlayerCosmetics { Shoe = PlayerShoe.Crocs });
        Assert.True(Unlocks<AchievementSafetyLast>(w, "SAFETY_LAST"));
    }

    [Fact]
    public void WhatAStateNeedsTenMesses()
    {
        var w = new TestWorld();
        for (int i = 0; i < 9; i++)
            w.Make(typeof(CMess));
        Assert.False(Unlocks<AchievementWhatAState>(w, "WHAT_A_STATE"));
        w.Make(typeof(CMess));
        Assert.True(Unlocks<AchievementWhatAState>(w, "WHAT_A_STATE"));
        // The singleton keeps IsSatisfied true once ten messes exist.
        Assert.True(w.World.GetOrCreateSystem<AchievementWhatAState>().GetSingleton<AchievementWhatAState.SState>().IsSatisfied);
        // With the ten messes still present, a second update does not add the identifier again.
        Assert.False(Unlocks<AchievementWhatAState>(w, "WHAT_A_STATE"));
    }

    /// <summary>
    /// Minimal subclass of the end-of-day base: Check adds one day, IsSatisfied needs at least two,
    /// and Reset zeroes the count.
    /// </summary>
    public class TwoBusyDays : AchievementRequiresEndDay<TwoBusyDays.SCount>
    {
        public struct SCount : IComponentData
        {
            public int Days;
        }

        protected override string Identifier => "TWO_BUSY_DAYS";
        protected override bool IsSatisfied(SCount data) => data.Days >= 2;
        protected override void Reset(ref SCount data) => data.Days = 0;
        protected override void Check(ref SCount data) => data.Days++;
    }

    [Fact]
    public void EndOfDayAchievementsCheckByDayAndUnlockAtNight()
    {
        var w = new TestWorld();
        Assert.False(Unlocks<TwoBusyDays>(w, "TWO_BUSY_DAYS"));
        // Updates without an SIsNightTime entity only count days; the update with one present is
        // where unlocking can happen.
        Entity night = w.Make(typeof(SIsNightTime));
        Assert.False(Unlocks<TwoBusyDays>(w, "TWO_BUSY_DAYS"));
        w.EM.DestroyEntity(night);
        // Two daytime updates bring the count to at least two before night returns.
        w.Update<TwoBusyDays>();
        w.Update<TwoBusyDays>();
        w.Make(typeof(SIsNightTime));
        Assert.True(Unlocks<TwoBusyDays>(w, "TWO_BUSY_DAYS"));
        // After the unlock, Days is back to 0, so Reset has run after the night check passed.
        Assert.Equal(0, w.World.GetOrCreateSystem<TwoBusyDays>().GetSingleton<TwoBusyDays.SCount>().Days);
    }
}
