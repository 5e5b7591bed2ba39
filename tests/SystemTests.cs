/*
 * Tests single game systems. Each test builds a fresh TestWorld, makes the entities the system
 * queries, runs one update and reads the components back. Several systems read static state,
 * either Unity's Time.time and Time.deltaTime or GameData.Main, which the tests set before
 * updating. Several tile-based tests update TileManager before the system under test. One test
 * registers every concrete system from the game's assemblies and runs a full simulation frame.
 */
using System;
using System.Linq;
using Kitchen.ShopBuilder;
using KitchenData;
using Unity.Entities;
using UnityEngine;
using Xunit;

namespace Kitchen.Tests;

public class SystemTests
{
    [Fact]
    public void DispensersWithoutADrinkGetOneOnce()
    {
        var w = new TestWorld();
        Entity tea = w.Make(new CApplianceDrinkDispenser { DrinkType = DrinkType.Tea, IsVisible = true });
        Entity beer = w.Make(new CApplianceDrinkDispenser { DrinkType = DrinkType.Beer });
        // Tea is visible and gets a drink with two parts in 1..5 plus a third that is either -1 or
        // in 1..5; beer gets only a first part, with parts 2 and 3 set to -1.
        w.Update<AssignDrinksDispenserComponents>();
        DrinkData drink = w.Get<CDrinkProvider>(tea).Drink;
        Assert.True(w.Get<CDrinkProvider>(tea).IsVisible);
        Assert.InRange(drink.Part1, 1, 5);
        Assert.InRange(drink.Part2, 1, 5);
        Assert.True(drink.Part3 == -1 || drink.Part3 is >= 1 and <= 5);
        Assert.Equal((-1, -1), (w.Get<CDrinkProvider>(beer).Drink.Part2, w.Get<CDrinkProvider>(beer).Drink.Part3));
        // Replacing the provider with an empty one does not bring a new drink: an entity that
        // already has CDrinkProvider is skipped even when its drink is empty.
        w.Set(tea, new CDrinkProvider());
        w.Update<AssignDrinksDispenserComponents>();
        Assert.Equal(0, w.Get<CDrinkProvider>(tea).Drink.Part1);
    }

    [Fact]
    public void ProcessingTheMatchingItemCatchesFire()
    {
        var w = new TestWorld();
        Time.deltaTime = 1;
        // Setting deltaTime and running AdvanceTime first gives the fire check a time step of 1.
        w.Update<AdvanceTime>();
        Entity Appliance(int process, int item_process, bool bad = false, bool prevented = false)
        {
            Entity item = w.Make(new CItemUndergoingProcess { Process = item_process, IsBad = bad });
            Entity e = w.Make(typeof(CAppliance), new CItemHolder { HeldItem = item },
                new CCatchFireDuringProcess { Process = process, Probability = 2, BadProbability = 0 });
            if (prevented)
                w.Add(e, typeof(CPreventUse));
            return e;
        }
        // Process 0 on the appliance accepts any item process, here 7, while 3 against 5 does not
        // match.
        Entity matching = Appliance(5, 5), any = Appliance(0, 7), other = Appliance(3, 5);
        // CPreventUse stops the fire, and a bad item uses BadProbability 0 instead of Probability.
        Entity prevented = Appliance(5, 5, prevented: true), safeWhenBad = Appliance(5, 5, bad: true);
        // A holder with no item never catches fire.
        Entity empty = w.Make(typeof(CAppliance), new CItemHolder(), new CCatchFireDuringProcess { Probability = 2 });
        w.Update<CatchFireDuringProcess>();
        Assert.Equal(new[] { true, true, false, false, false, false },
            new[] { matching, any, other, prevented, safeWhenBad, empty }.Select(w.Has<CIsOnFire>));
    }

    [Fact]
    public void RepairedAppliancesLoseTheirBrokenLinkAndFire()
    {
        var w = new TestWorld();
        Entity stillBroken = w.Make(typeof(CIsBroken), new CHasBrokenSubEntity { Entity = w.Make(typeof(CBrokenEntity)) });
        Entity repaired = w.Make(typeof(CIsBroken), new CHasBrokenSubEntity { Entity = w.Make() });
        Entity fire = w.Make(typeof(CFire));
        Entity burnt = w.Make(new CHasBrokenSubEntity { Entity = fire });
        // The sub-entity decides the outcome. One that still carries CBrokenEntity keeps both
        // components, and a plain one counts as repaired, so both components are removed. A CFire
        // sub-entity is destroyed, and the link to it is removed.
        w.Update<CleanBroken>();
        Assert.True(w.Has<CIsBroken>(stillBroken) && w.Has<CHasBrokenSubEntity>(stillBroken));
        Assert.False(w.Has<CIsBroken>(repaired) || w.Has<CHasBrokenSubEntity>(repaired));
        Assert.False(w.EM.Exists(fire) || w.Has<CHasBrokenSubEntity>(burnt));
    }

    [Fact]
    public void DueDesksRequestAnUpdateThatGrantsABlueprintOrADiscount()
    {
        var w = new TestWorld();
        // Time.time 10 is past NextUpdateTime 5 but before 20; the locked desk is skipped even
        // though it is due.
        Time.time = 10;
        Entity due = w.Make(new CApplianceDeskIterate { NextUpdateTime = 5 }, new CGrantsShopDiscount());
        Entity locked = w.Make(new CApplianceDeskIterate { NextUpdateTime = 5, IsLocked = true });
        Entity later = w.Make(new CApplianceDeskIterate { NextUpdateTime = 20 });
        w.Update<DetermineDeskUpdates>();
        Assert.Equal(new[] { true, false, false }, new[] { due, locked, later }.Select(e => w.Get<CApplianceDeskIterate>(e).RequestUpdate));

        // Update returns the system, and its Discounts table is indexed by 15 minus the whole part
        // of AverageTime.
        var discounts = w.Update<DeskIterateDiscount>().Discounts;
        CApplianceDeskIterate desk = w.Get<CApplianceDeskIterate>(due);
        int index = 15 - (int)desk.AverageTime;
        Assert.False(desk.RequestUpdate);
        // The amount is that table entry divided by 100; for example, an AverageTime of 12 reads
        // entry 3.
        Assert.Equal(discounts[index] / 100f, w.Get<CGrantsShopDiscount>(due).Amount);
        // The next update is the current time plus AverageTime ± 25 %: with AverageTime 12 and
        // time 10, it falls between 19 and 25.
        Assert.InRange(desk.NextUpdateTime, 10 + 0.75f * desk.AverageTime, 10 + 1.25f * desk.AverageTime);

        w.Make(new STime { TimeOfDayUnbounded = 2, DayLength = 100 });
        w.Make(typeof(CCustomerDesk), new CApplianceIterate());
        // A removed shop option is never offered, so the first blueprint desk is left with ID 0.
        w.Make(new CShopBuilderOption { Appliance = 8, IsRemoved = true });
        Entity unsuited = w.Make(new CApplianceDeskIterate { RequestUpdate = true }, new CGrantsExtraBlueprint());
        w.Update<DeskIterateBlueprint>();
        Assert.Equal(0, w.Get<CGrantsExtraBlueprint>(unsuited).ID);
        // Once an option for appliance 9 exists, the next requesting desk receives it as a
        // blueprint that can be duplicated.
        w.Make(new CShopBuilderOption { Appliance = 9 });
        Entity blueprintDesk = w.Make(new CApplianceDeskIterate { RequestUpdate = true }, new CGrantsExtraBlueprint());
        w.Update<DeskIterateBlueprint>();
        Assert.Equal(9, w.Get<CGrantsExtraBlueprint>(blueprintDesk).ID);
        Assert.True(w.Get<CGrantsExtraBlueprint>(blueprintDesk).CanBeDuplicated);
        desk = w.Get<CApplianceDeskIterate>(blueprintDesk);
        Assert.False(desk.RequestUpdate);
        // This system schedules on the day clock: 10 ± 25 % gives 7.5 to 12.5, which is divided by
        // DayLength 100 and added to TimeOfDayUnbounded 2.
        Assert.InRange(desk.NextUpdateTime, 2 + 7.5f / 100, 2 + 12.5f / 100);
    }

    [Fact]
    public void DesksTargetANeighbouringStoreInTheirRoomAndLockWithoutOne()
    {
        var w = new TestWorld();
        Time.time = 1;
        GameData.Main = new GameData(Array.Empty<GameDataObject>());
        var store = new CBlueprintStore { InUse = true };
        w.Make(typeof(CAppliance), new CPosition(new Vector3(1, 0, 0)), store);
        // The diagonal tile (-1,0,-1) still counts as neighbouring the desk at the origin.
        Entity target = w.Make(typeof(CAppliance), new CPosition(new Vector3(-1, 0, -1)), store);
        Entity desk = w.Make(new CPosition(new Vector3(0, 0, 0)), new CDeskTarget { NextTarget = 0, RetargetTime = 5 },
            new CTakesDuration(), typeof(CDurationRequiresDeskTarget));
        Entity lonely = w.Make(new CPosition(new Vector3(2, 0, 0)), new CDeskTarget(), new CTakesDuration(), typeof(CDurationRequiresDeskTarget));
        // Putting (1,0,0) in room 2 separates that store from both desks, so the first desk is
        // left with only the diagonal store.
        w.World.GetOrCreateSystem<TileManager>().SetRoom(new IntVector3(1, 0, 0), 2);
        // Built as the program builds its world: every system of the parts, one frame.
        DefaultWorldInitialization.AddSystemsToRootLevelSystemGroups(w.World, new[] { typeof(LoopPlayersOutOfBounds), typeof(GameSystemBase) }
            .SelectMany(t => t.Assembly.GetTypes())
            .Where(t => t.IsSubclassOf(typeof(ComponentSystemBase)) && !t.IsAbstract && !t.ContainsGenericParameters));
        w.Update<SimulationSystemGroup>();
        Assert.Equal(target, w.Get<CDeskTarget>(desk).Target);
        // NextTarget is Time.time 1 plus RetargetTime 5.
        Assert.Equal(6, w.Get<CDeskTarget>(desk).NextTarget);
        // With a target found, the duration that requires one through CDurationRequiresDeskTarget
        // stays unlocked.
        Assert.False(w.Get<CTakesDuration>(desk).IsLocked);
        // Its only qualifying neighbour is across a wall.
        Assert.Equal(Entity.Null, w.Get<CDeskTarget>(lonely).Target);
        // Without a target, the same requirement locks the duration.
        Assert.True(w.Get<CTakesDuration>(lonely).IsLocked);
    }

    [Fact]
    public void DesksTargetOnlyStoresThatMeetTheirConditions()
    {
        Time.time = 1;
        var upgradable = new Appliance { ID = 1, Upgrades = { new Appliance() }, HasEnchantments = true };
        GameData.Main = new GameData(new[] { upgradable, new Appliance { ID = 2 } });
        // Each call builds a fresh world with one store a tile away from the desk, so every case
        // is judged alone; TileManager runs before DeskPickTarget.
        bool Targets(CDeskTarget conditions, CBlueprintStore store, bool enchant = false, bool copy = false, bool inUse = true)
        {
            var w = new TestWorld();
            store.InUse = inUse;
            Entity s = w.Make(typeof(CAppliance), new CPosition(new Vector3(1, 0, 0)), store);
            Entity desk = w.Make(new CPosition(new Vector3(0, 0, 0)), conditions);
            if (enchant)
                w.Add(desk, typeof(CDeskRequiresEnchantment));
            if (copy)
                w.Add(s, typeof(CBlueprintStoreOriginalIsCopy));
            w.Update<TileManager>();
            w.Update<DeskPickTarget>();
            return w.Get<CDeskTarget>(desk).Target == s;
        }
        // RequireMakeFree accepts the Price 2 store but refuses a Price 1 store and one already
        // made free.
        Assert.True(Targets(new CDeskTarget { RequireMakeFree = true }, new CBlueprintStore { Price = 2 }));
        Assert.False(Targets(new CDeskTarget { RequireMakeFree = true }, new CBlueprintStore { Price = 1 }));
        Assert.False(Targets(new CDeskTarget { RequireMakeFree = true }, new CBlueprintStore { Price = 2, HasBeenMadeFree = true }));
        // RequireCopyable refuses a store already copied and one marked with
        // CBlueprintStoreOriginalIsCopy.
        Assert.True(Targets(new CDeskTarget { RequireCopyable = true }, new CBlueprintStore()));
        Assert.False(Targets(new CDeskTarget { RequireCopyable = true }, new CBlueprintStore { HasBeenCopied = true }));
        Assert.False(Targets(new CDeskTarget { RequireCopyable = true }, new CBlueprintStore(), copy: true));
        // RequireUpgrade needs an appliance with upgrades (ID 1, not ID 2) that has not been
        // upgraded yet.
        Assert.True(Targets(new CDeskTarget { RequireUpgrade = true }, new CBlueprintStore { ApplianceID = 1 }));
        Assert.False(Targets(new CDeskTarget { RequireUpgrade = true }, new CBlueprintStore { ApplianceID = 2 }));
        Assert.False(Targets(new CDeskTarget { RequireUpgrade = true }, new CBlueprintStore { ApplianceID = 1, HasBeenUpgraded = true }));
        // CDeskRequiresEnchantment needs HasEnchantments: ID 1 passes, ID 2 lacks it, ID 3 is not
        // in GameData, and an upgraded store is refused.
        Assert.True(Targets(new CDeskTarget(), new CBlueprintStore { ApplianceID = 1 }, enchant: true));
        Assert.False(Targets(new CDeskTarget(), new CBlueprintStore { ApplianceID = 2 }, enchant: true));
        Assert.False(Targets(new CDeskTarget(), new CBlueprintStore { ApplianceID = 3 }, enchant: true));
        Assert.False(Targets(new CDeskTarget(), new CBlueprintStore { ApplianceID = 1, HasBeenUpgraded = true }, enchant: true));
        // A store that is not in use is never a target, whatever the conditions.
        Assert.False(Targets(new CDeskTarget(), new CBlueprintStore(), inUse: false));
    }

    [Fact]
    public void InteractingLocksAnUnlockedDeskOnly()
    {
        var w = new TestWorld();
        Entity desk = w.Make(new CApplianceDeskIterate());
        Entity first = w.Make(typeof(CPlayer), new CAttemptingInteraction { Target = desk });
        // The first interaction locks the desk and is marked Performed.
        w.Update<LockDeskIterators>();
        Assert.True(w.Get<CApplianceDeskIterate>(desk).IsLocked);
        Assert.True(w.Get<CAttemptingInteraction>(first).Performed);
        Entity second = w.Make(typeof(CPlayer), new CAttemptingInteraction { Target = desk });
        Entity nothing = w.Make(typeof(CPlayer), new CAttemptingInteraction { Target = w.Make() });
        w.Update<LockDeskIterators>();
        // A second interaction on the now-locked desk is not performed, and neither is one aimed
        // at an entity with no desk.
        Assert.False(w.Get<CAttemptingInteraction>(second).Performed || w.Get<CAttemptingInteraction>(nothing).Performed);
    }

    [Fact]
    public void EntitiesPlacedOverAreDestroyed()
    {
        var w = new TestWorld();
        var tile = new CPosition(new Vector3(0, 0, 0));
        Entity under = w.Make(typeof(CAppliance), typeof(CAllowPlacingOver), tile);
        Entity top = w.Make(typeof(CAppliance), typeof(CAllowPlacingOver), tile);
        Entity floating = w.Make(typeof(CAppliance), typeof(CAllowPlacingOver), typeof(CDoesNotOccupy), tile);
        Entity alone = w.Make(typeof(CAppliance), typeof(CAllowPlacingOver), new CPosition(new Vector3(2, 0, 0)));
        // TileManager runs first, so the two stacked appliances are seen on the same tile.
        w.Update<TileManager>();
        w.Update<DestroyDoubleOccupations>();
        // Of the two stacked appliances, the one made first is destroyed and the later one stays;
        // CDoesNotOccupy keeps the third out of the check, and the lone appliance is untouched.
        Assert.Equal(new[] { false, true, true, true }, new[] { under, top, floating, alone }.Select(w.EM.Exists));
    }

    [Fact]
    public void DurationsLockOnTheirProvidersItems()
    {
        var w = new TestWorld();
        Entity Make(int item, int available, int maximum, bool locked = false) => w.Make(new CTakesDuration { IsLocked = locked },
            new CItemProvider { ProvidedItem = item, Available = available, Maximum = maximum },
            new CDurationRequiresProvider { RequiredItem = 1, MinimumItems = 2 });
        // Each provider is checked against RequiredItem 1 and MinimumItems 2. The wrong item
        // locks, and 1 of 5 in stock locks. Maximum 0 is not held to the minimum, just as the
        // unlimited provider in the last test keeps supplying items. 2 of 5 passes.
        Entity[] entities = { Make(2, 0, 0), Make(1, 1, 5), Make(1, 0, 0), Make(1, 2, 5), Make(1, 2, 5, true) };
        w.Update<LockDurationByProvidedItem>();
        // The last duration was already locked and stays locked, so this system does not clear
        // IsLocked.
        Assert.Equal(new[] { true, true, false, false, true }, entities.Select(e => w.Get<CTakesDuration>(e).IsLocked));
    }

    [Fact]
    public void LockDurationLocksWhenItChanges()
    {
        var w = new TestWorld();
        Entity e = w.Make(new CTakesDuration(), typeof(CLockDuration));
        // Adding CLockDuration locks the duration on the first update.
        w.Update<RestrictDuration>();
        Assert.True(w.Get<CTakesDuration>(e).IsLocked);
        w.Set(e, new CTakesDuration());
        // After IsLocked is cleared by hand, the next update leaves it open because CLockDuration
        // has not been written since.
        w.Update<RestrictDuration>();
        Assert.False(w.Get<CTakesDuration>(e).IsLocked);
        // Writing CLockDuration again, even with the same default value, counts as a change and
        // locks once more.
        w.Set(e, new CLockDuration());
        w.Update<RestrictDuration>();
        Assert.True(w.Get<CTakesDuration>(e).IsLocked);
    }

    [Fact]
    public void RequirementsLockAtClosingOrWithoutScheduledCustomers()
    {
        var w = new TestWorld();
        Entity clock = w.Make(new STime { TimeOfDay = 0.5f });
        Entity closing = w.Make(new CTakesDuration(), new CDurationRequirement { NeedsBeforeClosing = true });
        Entity customers = w.Make(new CTakesDuration(), new CDurationRequirement { NeedsScheduledCustomers = true });
        // At TimeOfDay 0.5 the before-closing requirement is met, while the customer requirement
        // locks because no CScheduledCustomer exists yet.
        w.Update<RestrictDurationByRequirement>();
        Assert.False(w.Get<CTakesDuration>(closing).IsLocked);
        Assert.True(w.Get<CTakesDuration>(customers).IsLocked);
        w.Set(clock, new STime { TimeOfDay = 0.99f });
        w.Set(customers, new CTakesDuration());
        w.Make(typeof(CScheduledCustomer));
        // At 0.99 the closing requirement locks; the customer requirement, unlocked by hand, stays
        // open now that a scheduled customer exists.
        w.Update<RestrictDurationByRequirement>();
        Assert.True(w.Get<CTakesDuration>(closing).IsLocked);
        Assert.False(w.Get<CTakesDuration>(customers).IsLocked);
    }

    [Fact]
    public void ItemsOnAProvidersHolderReturnToItsStock()
    {
        // Item 1 and group 4 carry the Small storage flag and item 3 has none; the dynamic
        // provider cases below depend on that flag.
        GameData.Main = new GameData(new GameDataObject[]
        {
            new Item { ID = 1, ItemStorageFlags = ItemStorage.Small }, new Item { ID = 3 }, new ItemGroup { ID = 4, ItemStorageFlags = ItemStorage.Small }
        });
        // Gives the provider afterwards, and whether the item is still on its holder.
        (CItemProvider, bool) Return(CItemProvider provider, int item, ItemStorage? dynamic = null)
        {
            var w = new TestWorld();
            // AutoGrabFromHolder is always turned on, so the provider may take back the item on
            // its holder.
            provider.AutoGrabFromHolder = true;
            Entity held = w.Make(new CItem { ID = item });
            Entity e = w.Make(new CItemHolder { HeldItem = held }, provider);
            if (dynamic != null)
                w.Add(e, new CDynamicItemProvider { StorageFlags = dynamic.Value });
            w.Update<MoveHoldersIntoProviders>();
            return (w.Get<CItemProvider>(e), w.EM.Exists(held) && w.Get<CItemHolder>(e).HeldItem == held);
        }
        // A matching item with room raises Available from 1 to 2, and the item is taken off the
        // holder.
        var (provider, held) = Return(new CItemProvider { ProvidedItem = 1, Available = 1, Maximum = 3 }, 1);
        Assert.Equal((2, false), (provider.Available, held));
        (provider, held) = Return(new CItemProvider { Maximum = 3 }, 1, ItemStorage.Small);
        Assert.Equal((1, 1, false), (provider.ProvidedItem, provider.Available, held));
        (provider, held) = Return(new CItemProvider { ProvidedItem = 1 }, 1);
        Assert.Equal((0, false), (provider.Available, held));
        // Each of these is refused and the item stays on its holder: a full provider, an item
        // without the Small flag, an item group even with the flag, a different provided item, and
        // PreventReturns.
        Assert.True(Return(new CItemProvider { ProvidedItem = 1, Available = 3, Maximum = 3 }, 1).Item2);
        Assert.True(Return(new CItemProvider { Maximum = 3 }, 3, ItemStorage.Small).Item2);
        Assert.True(Return(new CItemProvider { Maximum = 3 }, 4, ItemStorage.Small).Item2);
        Assert.True(Return(new CItemProvider { ProvidedItem = 3, Maximum = 3 }, 1).Item2);
        Assert.True(Return(new CItemProvider { ProvidedItem = 1, Maximum = 3, PreventReturns = true }, 1).Item2);
    }

    [Fact]
    public void ProvidersFillTheirEmptyHolderWhileStockLasts()
    {
        var w = new TestWorld();
        Entity provider = w.Make(new CItemHolder(), new CItemProvider { AutoPlaceOnHolder = true, ProvidedItem = 3, Available = 1, Maximum = 2 });
        // With Available and Maximum both left at 0, this provider keeps supplying items, unlike
        // the stocked one.
        Entity unlimited = w.Make(new CItemHolder(), new CItemProvider { AutoPlaceOnHolder = true, ProvidedItem = 4 });
        // A stock of 1 fills the empty holder once; the new item is linked both ways, with the
        // holder holding it and its CHeldBy pointing back.
        w.Update<MoveProvidersIntoHolders>();
        Entity item = w.Get<CItemHolder>(provider).HeldItem;
        Assert.Equal(3, w.Get<CItem>(item).ID);
        Assert.Equal(provider, w.Get<CHeldBy>(item).Holder);
        Assert.Equal(0, w.Get<CItemProvider>(provider).Available);
        w.Set(provider, new CItemHolder());
        w.Set(unlimited, new CItemHolder());
        // With both holders emptied again, only the unlimited provider refills, because the
        // stocked one has run out.
        w.Update<MoveProvidersIntoHolders>();
        Assert.Equal(Entity.Null, w.Get<CItemHolder>(provider).HeldItem);
        Assert.Equal(4, w.Get<CItem>(w.Get<CItemHolder>(unlimited).HeldItem).ID);
    }
}
