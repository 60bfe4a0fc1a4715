/*
 * Checks storing an edible object on the player's back through patch_Player.FoodOnBack. A double
 * tap of pickup moves the object from the grasp into food.spear, and a second double tap moves it
 * back into the grasp. Each move is checked for the physics, sprite container, sounds and hint
 * messages that go with it. Each test builds a fresh World, drives input with Tick, and reads the
 * stored object through the player's belly.
 */
using System.Linq;
using RotundWorld;
using UnityEngine;
using Xunit;

public class FoodOnBackTests
{
    /// <summary>
    /// Two presses of pickup with a release tick after each, which the tests use as one double tap.
    /// </summary>
    private static void DoubleTapGrab(World w)
    {
        w.Tick(pckp: true);
        w.Tick();
        w.Tick(pckp: true);
        w.Tick();
    }

    /// <summary>
    /// Shared setup that puts a mushroom in grasp 0 and then stashes it, so callers start with it
    /// already on the back.
    /// </summary>
    private static (World, Mushroom, patch_Player.FoodOnBack) StoredMushroom()
    {
        World w = new World();
        w.player.graphicsModule = null;
        Mushroom mushroom = w.Place(new Mushroom(), new Vector2(100f, 20f));
        w.player.SlugcatGrab(mushroom, 0);
        DoubleTapGrab(w);
        return (w, mushroom, w.Belly(w.player).foodOnBack);
    }

    [Fact]
    public void DoubleTappingGrabStoresFoodOnTheBackAndTakesItOut()
    {
        (World w, Mushroom mushroom, patch_Player.FoodOnBack food) = StoredMushroom();
        RoomCamera camera = w.game.cameras[0];
        Assert.Same(mushroom, food.spear);
        // Stashing empties the grasp and takes the mushroom out of object collisions (layer 0) and
        // out of terrain collision.
        Assert.Null(w.player.grasps[0]);
        Assert.Equal(0, mushroom.collisionLayer);
        Assert.False(mushroom.firstChunk.collideWithTerrain);
        Assert.Same(camera.ReturnFContainer("Background"), camera.containerOf[mushroom]);
        Assert.Contains(w.room.playedSounds, s => s.id == SoundID.Slugcat_Stash_Spear_On_Back);
        // The first stash shows two hint messages; the World constructor clears both hint flags,
        // so every test starts with them unshown.
        Assert.Equal(2, camera.hud.textPrompt.messages.Count);

        // The mushroom is moved far away so the check can see the player's graphics update pull it
        // back to within 15 units of the body.
        mushroom.firstChunk.pos = new Vector2(500f, 500f);
        w.player.GraphicsModuleUpdated(true, false);
        Assert.True(Vector2.Distance(mushroom.firstChunk.pos, w.player.mainBodyChunk.pos) < 15f);

        // A second double tap takes the mushroom off the back into grasp 0 and puts it back on
        // collision layer 2.
        DoubleTapGrab(w);
        Assert.Null(food.spear);
        Assert.Same(mushroom, w.player.grasps[0].grabbed);
        Assert.Equal(2, mushroom.collisionLayer);
        Assert.Contains(w.room.playedSounds, s => s.id == SoundID.Slugcat_Pick_Up_Spear);

        // Stored again, with no more hints; then dropped on death
        DoubleTapGrab(w);
        Assert.Same(mushroom, food.spear);
        Assert.Equal(2, camera.hud.textPrompt.messages.Count);
        // Death followed by one tick drops the stored food, restores layer 2 and unlinks it from
        // the player's abstract object.
        w.player.Die();
        w.Tick();
        Assert.Null(food.spear);
        Assert.Equal(2, mushroom.collisionLayer);
        Assert.Empty(mushroom.abstractPhysicalObject.stuckObjects);
    }

    [Fact]
    public void ALivingCreatureIsRefusedButAFlyIsKilledAndStored()
    {
        World w = new World();
        patch_Player.FoodOnBack food = w.Belly(w.player).foodOnBack;
        // A living lizard is refused and FoodToBack returns false; the fly is accepted, killed and
        // stored without first being grasped.
        Assert.False(food.FoodToBack(w.Place(new Lizard(), new Vector2(100f, 20f))));
        Fly fly = w.Place(new Fly { graphicsModule = new GraphicsModule() }, new Vector2(100f, 20f));
        Assert.True(food.FoodToBack(fly));
        Assert.True(fly.dead);
        Assert.Same(fly, food.spear);
    }

    [Fact]
    public void HintsStayOffWhenHudHintsIsOff()
    {
        World w = new World();
        BPOptions.hudHints.Value = false;
        w.player.SlugcatGrab(w.Place(new Mushroom(), new Vector2(100f, 20f)), 0);
        DoubleTapGrab(w);
        Assert.NotNull(w.Belly(w.player).foodOnBack.spear);
        Assert.Empty(w.game.cameras[0].hud.textPrompt.messages);
    }

    [Fact]
    public void FoodThatAnotherCreatureGrabsLeavesTheBack()
    {
        (World w, Mushroom mushroom, patch_Player.FoodOnBack food) = StoredMushroom();
        // A second player grabs the stored mushroom, and the first player's graphics update then
        // lets go of it, restoring layer 2 and terrain collision.
        w.AddPlayer(new Vector2(120f, 20f)).SlugcatGrab(mushroom, 0);
        w.player.GraphicsModuleUpdated(true, false);
        Assert.Null(food.spear);
        Assert.Empty(mushroom.abstractPhysicalObject.stuckObjects);
        Assert.Equal(2, mushroom.collisionLayer);
        Assert.True(mushroom.firstChunk.collideWithTerrain);
    }
}
