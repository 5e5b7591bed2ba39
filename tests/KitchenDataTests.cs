/*
 * Tests workshop recipes and the data helpers around them. A WorkshopRecipe is satisfied when its
 * per-input Conditions can be paired one-to-one with the inputs and every GroupCondition accepts
 * the inputs as a whole; its Output product then picks the result. Further tests cover choosing
 * products from the static GameData.Main, audio assets, how GameData sets up level upgrade sets,
 * and the bit, band and list lookup helpers.
 */
using System.Collections.Generic;
using KitchenData;
using KitchenData.Workshop;
using UnityEngine;
using Xunit;

namespace Kitchen.Tests;

public class KitchenDataTests
{
    /// <summary>
    /// Tags default to Cooking and each call gets a fresh upgrade list, so an upgradable appliance
    /// and a plain one differ only in that list.
    /// </summary>
    static Appliance App(int id, ShoppingTags tags = ShoppingTags.Cooking, params Appliance[] upgrades) =>
        new Appliance { ID = id, ShoppingTags = tags, Upgrades = new List<Appliance>(upgrades) };

    static bool Satisfied(WorkshopRecipe recipe, out Appliance output, params Appliance[] inputs) =>
        recipe.IsSatisfied(new List<Appliance>(inputs), out output);

    [Fact]
    public void RecipePairsEachInputWithItsOwnCondition()
    {
        Appliance a = App(1), b = App(2, ShoppingTags.Cooking, App(3)), product = App(4);
        var recipe = new WorkshopRecipe
        {
            Conditions = { new FromList { Appliances = { a } }, new Upgradable() },
            Output = new Fixed { Results = { product } }
        };
        // The inputs come in the other order, so the pairing must search.
        Assert.True(Satisfied(recipe, out Appliance output, b, a));
        Assert.Same(product, output);
        // b, b fails because b is upgradable but not in the list, so FromList has nothing to
        // match; a alone fails because two conditions need two inputs.
        Assert.False(Satisfied(recipe, out _, b, b));
        Assert.False(Satisfied(recipe, out _, a));

        var upgrades = new WorkshopRecipe
        {
            Conditions = { new IsUpgrade(), new AllConditions { Conditions = { new Always(), new IsUpgrade() } } },
            Output = new Fixed { Results = { product } }
        };
        Appliance upgrade = App(5);
        upgrade.IsAnUpgrade = true;
        // Each IsUpgrade needs an appliance flagged IsAnUpgrade; a is not flagged, so the mixed
        // pair fails.
        Assert.True(Satisfied(upgrades, out _, upgrade, upgrade));
        Assert.False(Satisfied(upgrades, out _, upgrade, a));
        // An AllConditions with no conditions matches any appliance.
        Assert.True(new AllConditions().Matches(a));
    }

    [Fact]
    public void GroupConditionsCheckAllInputsTogether()
    {
        Appliance a = App(1, ShoppingTags.Cooking | ShoppingTags.Basic), b = App(2, ShoppingTags.Cooking), c = App(3, ShoppingTags.Plumbing);
        var recipe = new WorkshopRecipe { Conditions = { new Always(), new Always() }, Output = new Fixed { Results = { App(9) } } };
        recipe.GroupConditions.Add(new AllDifferent());
        recipe.GroupConditions.Add(new MatchTags());
        // a and b differ and share the Cooking tag, so both group conditions pass; a, a fails
        // AllDifferent, and a and c share no tag, so MatchTags fails.
        Assert.True(Satisfied(recipe, out _, a, b));
        Assert.False(Satisfied(recipe, out _, a, a));
        Assert.False(Satisfied(recipe, out _, a, c));
        // RequireMismatch reverses the tag check, so the disjoint pair a and c now passes.
        Assert.True(new MatchTags { RequireMismatch = true }.Matches(new List<Appliance> { a, c }));
        Assert.True(new AllSame().Matches(new List<Appliance> { a, a }));
        Assert.False(new AllSame().Matches(new List<Appliance> { a, b }));
        // AllSame returns false on an empty list rather than true.
        Assert.False(new AllSame().Matches(new List<Appliance>()));
    }

    [Fact]
    public void ProductsPickTheirResult()
    {
        Appliance upgradeA = App(11), upgradeB = App(12);
        Appliance a = App(1, ShoppingTags.Cooking, upgradeA), b = App(2, ShoppingTags.Cooking, upgradeB), plain = App(3);
        Assert.True(new Upgrade().GetResult(new List<Appliance> { a, plain, b }, out Appliance upgraded));
        // With two upgradable inputs, the expected result is b's upgrade; plain has no upgrades
        // and is passed over.
        Assert.Same(upgradeB, upgraded);
        Assert.False(new Upgrade().GetResult(new List<Appliance> { plain }, out _));
        // A Fixed product fails when its only result is the input itself.
        Assert.False(new Fixed { Results = { a } }.GetResult(new List<Appliance> { a }, out _));

        Appliance candidate = App(20, ShoppingTags.Cooking);
        Appliance unique = App(21);
        unique.SellOnlyAsUnique = true;
        Appliance needsAnother = App(22);
        needsAnother.RequiresForShop.Add(a);
        // GameData.Main is static and shared, so it is replaced here with the pool the Random
        // product draws from.
        GameData.Main = new GameData(new[] { a, candidate, unique, needsAnother, App(23, ShoppingTags.Decoration), App(24, ShoppingTags.SpecialEvent), App(25, ShoppingTags.Plumbing) });
        var random = new KitchenData.Workshop.Random { MatchTags = true };
        // All ten draws must give candidate, so none of the other six entries can ever be picked.
        for (int i = 0; i < 10; i++)
        {
            Assert.True(random.GetResult(new List<Appliance> { a }, out Appliance result));
            Assert.Same(candidate, result);
        }
        // With OnlyPurchasable set and MatchTags off, no entry in this pool qualifies, so the
        // product returns false.
        Assert.False(new KitchenData.Workshop.Random { OnlyPurchasable = true }.GetResult(new List<Appliance> { a }, out _));
    }

    [Fact]
    public void AudioAssetsGiveTheirClips()
    {
        AudioClip one = new AudioClip(), two = new AudioClip();
        // Scene.Wire sets the named member on the asset, and the call returns the asset so its
        // clip can be read.
        Assert.Same(one, Scene.Wire(new AudioAsset(), "Clip", one).GetClip);
        var random = Scene.Wire(new AudioAssetRandom(), "Clips", new List<AudioClip> { one, two });
        var seen = new HashSet<AudioClip>();
        // If each draw were an even split, the chance that 100 draws miss one of the two clips
        // would be about 2 × 0.5^100, so the set must hold both.
        for (int i = 0; i < 100; i++)
            seen.Add(random.GetClip);
        Assert.Equal(new HashSet<AudioClip> { one, two }, seen);
    }

    [Fact]
    public void LevelUpgradeSetDefaultsAndIsSetUpWhenHandedToTheGameData()
    {
        var set = new LevelUpgradeSet { ID = 7 };
        Assert.Empty(set.Upgrades);
        // Upgrades starts empty, and even after being set to null it is empty again once GameData
        // has taken the set.
        set.Upgrades = null;
        var data = new GameData(new[] { set });
        Assert.True(data.TryGet(7, out LevelUpgradeSet found));
        Assert.Empty(found.Upgrades);
        using var log = new LogCapture();
        // ID 7 exists but is not an Appliance, so TryGet fails and, because of warn_if_fail, logs
        // exactly one warning.
        Assert.False(data.TryGet(7, out Appliance _, warn_if_fail: true));
        Assert.Equal(LogType.Warning, Assert.Single(log.Messages).Type);
    }

    /// <summary>
    /// Minimal IListLookup entry for the lookup helper.
    /// </summary>
    record struct Entry(string Key, int Value) : IListLookup<string, int>;

    [Fact]
    public void HelpersCountBandAndLookUp()
    {
        // 0b1011 has three set bits; GetBit and SetBit count from bit 0, so bit 2 is the 4s place
        // and 0b1 becomes 0b101.
        Assert.Equal(3, 0b1011.CountBits());
        Assert.True(0b100.GetBit(2));
        Assert.Equal(0b101, 0b1.SetBit(2));
        // With thresholds 1 and 5, the value 1 gives band 0, 3 gives band 1 and 9 gives band 2, so
        // a value equal to a threshold stays in the lower band.
        Assert.Equal(new[] { 0, 1, 2 }, new[] { IntHelpers.Band(1, new[] { 1f, 5f }), IntHelpers.Band(3, new[] { 1f, 5f }), IntHelpers.Band(9, new[] { 1f, 5f }) });
        var list = new List<Entry> { new Entry("a", 1), new Entry("b", 2), new Entry("b", 3) };
        // With two entries under "b", the first one wins and gives 2; a missing key returns false
        // and sets the value to the default 0.
        Assert.True(LookupHelpers.TryGet(list, "b", out int value));
        Assert.Equal(2, value);
        Assert.False(LookupHelpers.TryGet(list, "c", out value));
        Assert.Equal(0, value);
    }
}
