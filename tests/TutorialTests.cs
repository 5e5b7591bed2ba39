/*
 * Checks that the tutorial wrap system moves players who leave the area to the opposite edge,
 * skipping snapping and non-player entities. It also checks that the tutorial nav surface builds
 * its floor from one box collider that it owns.
 */
using System.Linq;
using Unity.Entities;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

namespace Kitchen.Tests;

public class TutorialTests
{
    [Fact]
    public void PlayersLeavingTheAreaWrapToTheOppositeEdge()
    {
        var w = new TestWorld();
        Entity Player(float x, float y, float z, bool snapping = false) =>
            w.Make(typeof(CPlayer), new CPosition(new Vector3(x, y, z)) { ForceSnap = snapping });
        // East and north start outside the area and inside starts within it. Snapping already has
        // ForceSnap set, so the system must leave it alone.
        Entity east = Player(1, 0.5f, 0), north = Player(-7, 0, 6), inside = Player(-7, 0.5f, 0), snapping = Player(1, 0, 0, true);
        Entity notPlayer = w.Make(new CPosition(new Vector3(1, 0, 0)));
        w.Update<LoopPlayersOutOfBounds>();
        CPosition Pos(Entity e) => w.Get<CPosition>(e);
        // East at x 1 wraps to x -13.4, its y of 0.5 drops to 0 and ForceSnap is raised; north at
        // z 6 wraps to z -4.9 with x kept.
        Assert.Equal((-13.4f, 0f, 0f, true), (Pos(east).Position.x, Pos(east).Position.y, Pos(east).Position.z, Pos(east).ForceSnap));
        Assert.Equal((-7f, 0f, -4.9f), (Pos(north).Position.x, Pos(north).Position.y, Pos(north).Position.z));
        Assert.Equal((0.5f, false), (Pos(inside).Position.y, Pos(inside).ForceSnap));
        Assert.Equal(1f, Pos(snapping).Position.x);
        Assert.Equal(1f, Pos(notPlayer).Position.x);
    }

    [Fact]
    public void TheTutorialFloorIsBuiltFromItsOwnCollider()
    {
        var go = new GameObject();
        var surface = go.AddComponent<NavMeshSurface>();
        var tutorial = go.AddComponent<TutorialNavSurface>();
        tutorial.Surface = surface;
        tutorial.Start();
        var floor = Assert.IsType<BoxCollider>(Assert.Single(surface.BuiltFrom));
        Assert.Equal((70f, 0.01f, 10f), (floor.size.x, floor.size.y, floor.size.z));
        Assert.Equal(LayerMask.NameToLayer("NavMesh Level Geometry"), go.layer);
        // A second Build must reuse the collider made by Start rather than add another.
        tutorial.Build();
        Assert.Same(floor, Assert.Single(surface.BuiltFrom));
        Assert.Single(go.GetComponents<BoxCollider>());
    }
}
