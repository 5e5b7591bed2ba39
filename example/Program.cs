// The start: this program does the host's part, what the engine and the game's scenes would do,
// and no logic of the game. It builds the world from every system of the parts, hands in the game
// data, sets out a small kitchen, links two views, starts the tutorial's nav surface, connects the
// platform client, runs a few frames and prints what changed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Kitchen;
using Kitchen.Components;
using Kitchen.ShopBuilder;
using KitchenData;
using TMPro;
using Unity.Entities;
using UnityEngine;

// Game data must be in place before any system runs, and the IDs here are the ones the entities
// below refer to: appliance 1 (with upgrade 2) for the store and shop option, item 10 for the
// provider, dish 20 for the dish view and effect 30 for the creator.
GameData.Main = new GameData(new GameDataObject[]
{
    new Appliance { ID = 1, Upgrades = { new Appliance { ID = 2 } } },
    new Item { ID = 10, ItemStorageFlags = ItemStorage.Small },
    new Item { ID = AssetReference.SharpKnife },
    new Dish { ID = 20, Name = "Fish", Difficulty = 2 },
    new Effect { ID = 30, EffectRange = new CEffectRangeTableSet() }
});

var world = new World("Kitchen");
// Every concrete, closed subclass of ComponentSystemBase in the two assemblies is taken; abstract
// types and open generic types are left out because they cannot be instantiated as systems.
var systems = new[] { typeof(TutorialSystem), typeof(GameSystemBase) }
    .SelectMany(t => t.Assembly.GetTypes())
    .Where(t => t.IsSubclassOf(typeof(ComponentSystemBase)) && !t.IsAbstract && !t.ContainsGenericParameters);
DefaultWorldInitialization.AddSystemsToRootLevelSystemGroups(world, systems);
var em = world.EntityManager;

// A Type argument adds a default component, which suits tags and buffers; any other object is
// added with its value through AddComponentData, chosen by reflection because its type is known
// only at run time. A value that is not an IComponentData struct makes MakeGenericMethod throw.
Entity Make(params object[] components)
{
    Entity e = em.CreateEntity();
    foreach (object c in components)
    {
        if (c is Type type)
            em.AddComponent(e, type);
        else
            typeof(EntityManager).GetMethod("AddComponentData").MakeGenericMethod(c.GetType()).Invoke(em, new[] { e, c });
    }
    return e;
}
// Every entity is placed on the ground plane, y = 0.
CPosition At(float x, float z) => new CPosition(new Vector3(x, 0, z));

// The layout: one room.
var tiles = world.GetOrCreateSystem<TileManager>();
// The room covers x from -14 to 0 and z from -5 to 5, 15 by 11 tiles; the wanderer made below
// starts at x = 2, outside it.
for (int x = -14; x <= 0; x++)
    for (int z = -5; z <= 5; z++)
        tiles.SetRoom(new IntVector3(x, 0, z), 1);

Entity desk = Make(typeof(CAppliance), At(-3, 0), new CApplianceDeskIterate(), new CGrantsExtraBlueprint(),
    new CDeskTarget { RetargetTime = 0.5f, RequireUpgrade = true }, new CTakesDuration(), typeof(CDurationRequiresDeskTarget));
// The store offers appliance 1, which has an upgrade, and the desk above requires one.
Entity store = Make(typeof(CAppliance), At(-4, 0), new CBlueprintStore { InUse = true, ApplianceID = 1 });
Make(new CShopBuilderOption { Appliance = 1 });
// The holder starts empty, so the item has a place to go; 2 of 3 are available at the start.
Entity provider = Make(typeof(CAppliance), At(-6, 0), new CItemHolder(),
    new CItemProvider { AutoPlaceOnHolder = true, ProvidedItem = 10, Available = 2, Maximum = 3 });
// The set is made first so the table can refer to it, then the table is appended to the set's
// parts, linking the two both ways.
Entity set = Make(typeof(CTableSetParts));
Entity table = Make(typeof(CAppliance), At(-8, 2), new CPartOfTableSet { TableSet = set }, typeof(CAttachments), new CItemHolder());
em.GetBuffer<CTableSetParts>(set).Add(table);
// The creator points at the table as its holder and the next line makes the table hold the
// creator, so the link runs in both directions.
Entity creator = Make(new CEffectCreator { Source = 30, AffectTables = true }, new CHeldBy { Holder = table });
em.SetComponentData(table, new CItemHolder { HeldItem = creator });
Entity dispenser = Make(typeof(CAppliance), At(-10, 0), new CApplianceDrinkDispenser { DrinkType = DrinkType.Tea });
// The tool is an entity of its own holding the knife item, created inline and referenced from the
// cook.
Entity cook = Make(typeof(CPlayer), At(-2, -2), new CPlayerCosmetics { Shoe = PlayerShoe.Crocs },
    new CToolUser { CurrentTool = Make(new CItem { ID = AssetReference.SharpKnife }) });
Entity wanderer = Make(typeof(CPlayer), At(2, 0));
// Ten messes in a line at x = -12, z from -5 to 4.
for (int i = 0; i < 10; i++)
    Make(typeof(CMess), At(-12, i - 5));

// The scene's two views, with the references the scene would give them.
T Wire<T>(T target, string field, object value)
{
    // Fills a non-public instance field by name, as the scene would; a wrong name gives a null
    // FieldInfo and a NullReferenceException. Returning the target lets calls chain.
    target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    return target;
}
var dishObject = new GameObject();
TextMeshPro title = dishObject.AddComponent<TextMeshPro>(), difficulty = dishObject.AddComponent<TextMeshPro>();
// The view is linked under identity 1, the same identity the entity made on the next line carries
// along with dish 20.
Wire(Wire(dishObject.AddComponent<DishIndicatorView>(), "Title", title), "Difficulty", difficulty).Link(new CLinkedView { Identity = 1 });
Make(new CLinkedView { Identity = 1 }, new CDishInfo { Dish = 20 });
var eventObject = new GameObject();
Animator animator = eventObject.AddComponent<Animator>();
// The stub Animator reports only states listed here, so Alert must be added for HasState to find
// it.
animator.States.Add(nameof(Kitchen.EventType.Alert));
var chime = new AudioClip();
var sound = Wire(eventObject.AddComponent<SingleSoundSource>(), "Source", eventObject.AddComponent<AudioSource>());
var sounds = new List<EventIndicatorView.EventSoundClip>
{
    new EventIndicatorView.EventSoundClip { Event = Kitchen.EventType.Alert, Audio = Wire<IAudioAsset>(new AudioAsset(), "Clip", chime) }
};
// Animator, sound source and clip list are wired before Link, and identity 2 matches the entity
// made next.
Wire(Wire(Wire(eventObject.AddComponent<EventIndicatorView>(), "Animator", animator), "Sound", sound), "Sounds", sounds)
    .Link(new CLinkedView { Identity = 2 });
Make(new CLinkedView { Identity = 2 }, new CEventIndicator { Event = Kitchen.EventType.Alert });

// The tutorial's floor, built from its own collider when the scene starts.
var floorObject = new GameObject();
// Surface is assigned before Start is sent, since Start builds from it.
floorObject.AddComponent<TutorialNavSurface>().Surface = floorObject.AddComponent<UnityEngine.AI.NavMeshSurface>();
// No engine sends Start here, so the host calls it on every component that has a parameterless
// Start.
floorObject.SendMessage("Start");

Console.WriteLine($"Steam connected: {Steam.Client.Instance.Init()}");

// Updating this group runs the simulation systems added above, once per frame.
var root = world.GetOrCreateSystem<SimulationSystemGroup>();
for (int frame = 0; frame < 3; frame++)
{
    // Each frame lasts 0.5 s, so Time.time reads 0.5, 1.0 and 1.5 on frames 0, 1 and 2, matching
    // the desk's RetargetTime of 0.5.
    UnityEngine.Time.deltaTime = 0.5f;
    UnityEngine.Time.time += UnityEngine.Time.deltaTime;
    // On the last frame the cook presses interact at the desk.
    if (frame == 2)
        em.AddComponentData(cook, new CAttemptingInteraction { Target = desk });
    root.Update();
    // The views update after the world, so they read what the systems wrote this frame.
    dishObject.SendMessage("Update");
    eventObject.SendMessage("Update");
}

Console.WriteLine($"Desk offers blueprint {em.GetComponentData<CGrantsExtraBlueprint>(desk).ID}, locked by the cook: {em.GetComponentData<CApplianceDeskIterate>(desk).IsLocked}");
Console.WriteLine($"Desk targets the store: {em.GetComponentData<CDeskTarget>(desk).Target == store}, duration locked: {em.GetComponentData<CTakesDuration>(desk).IsLocked}");
Entity onHolder = em.GetComponentData<CItemHolder>(provider).HeldItem;
Console.WriteLine($"Provider put item {em.GetComponentData<CItem>(onHolder).ID} on its holder, {em.GetComponentData<CItemProvider>(provider).Available} left");
// The implicit conversion turns the table's first attachment into an Entity.
Entity effect = em.GetBuffer<CAttachments>(table)[0];
Console.WriteLine($"Creator became effect {effect}, creator gone: {!em.Exists(creator)}, affected by: {em.GetBuffer<CAffectedBy>(effect).Length}");
Console.WriteLine($"Tea parts: {em.GetComponentData<CDrinkProvider>(dispenser).Drink.Part1}, {em.GetComponentData<CDrinkProvider>(dispenser).Drink.Part2}, {em.GetComponentData<CDrinkProvider>(dispenser).Drink.Part3}");
Console.WriteLine($"Wanderer wrapped to {em.GetComponentData<CPosition>(wanderer).Position}");
Console.WriteLine($"Achievements: {string.Join(", ", AchievementManager.Unlocked.OrderBy(a => a))}");
Console.WriteLine($"Dish view: {title.text} {difficulty.text}");
Console.WriteLine($"Event view playing Alert: {animator.CurrentState == Animator.StringToHash("Alert")}, chime playing: {eventObject.GetComponent<AudioSource>().isPlaying}");
// The floor's single source collider is read back as a BoxCollider to print its size.
Vector3 floorSize = ((BoxCollider)floorObject.GetComponent<UnityEngine.AI.NavMeshSurface>().BuiltFrom.Single()).size;
// The layer number is compared with the one named in the project's layer settings file.
Console.WriteLine($"Nav mesh built from a {floorSize.x} x {floorSize.y} x {floorSize.z} collider on layer {floorObject.layer}, NavMesh Level Geometry: {floorObject.layer == LayerMask.NameToLayer("NavMesh Level Geometry")}");
// Shutdown is called inside the interpolated string, so the client is shut down as this line
// prints.
Console.WriteLine($"Cook still at {em.GetComponentData<CPosition>(cook).Position}; Steam shut down: {Steam.Client.Instance.Shutdown()}");
