/*
 * Checks the mod's carrying rules by building a World with the player at x 100, placing stuck
 * lizards or a mushroom, calling Tick or GraphicsModuleUpdated directly, and comparing positions,
 * velocities and mod state. In the held-creature cases, a stuck creature is not snapped onto the
 * player. Instead, the gap beyond an ideal distance is split by chunk mass: the player's main
 * chunk moves its share, and the creature only gets the rest as velocity.
 */
using RotundWorld;
using UnityEngine;
using Xunit;

public class CarryingTests
{
    // The player at x 100 holds a stuck lizard whose first chunk is at headX
    private static (World, Lizard) Holding(float headX)
    {
        World w = new World();
        Lizard lizard = w.AddStuck(new Lizard(), headX);
        w.player.SlugcatGrab(lizard, 0);
        return (w, lizard);
    }

    /// <summary>
    /// The lizard's first-chunk mass over the sum of that and the player's main-chunk mass: 0.5 /
    /// 0.85 ≈ 0.588. This is the part of the gap the player closes.
    /// </summary>
    private static readonly float share = 0.5f / (0.35f + 0.5f);

    [Fact]
    public void AnOverfedPlayerClimbsBeamsStraightUp()
    {
        // Being 81 over the maximum turns straight-up climbing on and 80 over leaves it off, so
        // the threshold is strictly more than 80.
        foreach (int overfed in new[] { 81, 80 })
        {
            World w = new World();
            w.player.FoodInStomach = w.player.MaxFoodInStomach + overfed;
            w.player.animation = Player.AnimationIndex.GetUpOnBeam;
            w.Tick();
            Assert.Equal(overfed > 80, w.player.straightUpOnHorizontalBeam);
        }
    }

    [Fact]
    public void AHeldStuckCreatureKeepsItsDistanceInsteadOfSnappingToThePlayer()
    {
        (World w, Lizard lizard) = Holding(145f);
        w.player.GraphicsModuleUpdated(true, false);
        // The head at 145 leaves 23 to close. The player moves to about 113.53, and the lizard
        // gets about -9.47 as velocity while its position stays at 145.
        Assert.Equal(100f + 23f * share, w.player.mainBodyChunk.pos.x, 3);
        Assert.Equal(-23f * (1f - share), lizard.firstChunk.vel.x, 3);
        Assert.Equal(145f, lizard.firstChunk.pos.x);
        Assert.Same(lizard, w.player.grasps[0].grabbed);

        // Held by something else, the game's own part is skipped and the grasp kept
        (w, lizard) = Holding(145f);
        // A grasp on the player's main chunk in grabbedBy makes the player itself count as held.
        w.player.grabbedBy.Add(new Creature.Grasp(new Lizard(), w.player, 0, w.player.mainBodyChunk));
        w.player.GraphicsModuleUpdated(true, false);
        Assert.Equal(145f, lizard.firstChunk.pos.x);
        Assert.Same(lizard, w.player.grasps[0].grabbed);
    }

    [Fact]
    public void VisualsOnlySkipsCarryingFoodOnTheBackAndPushing()
    {
        World w = new World();
        BPOptions.visualsOnly.Value = true;
        Lizard lizard = w.AddStuck(new Lizard());
        Mushroom mushroom = w.Place(new Mushroom(), new Vector2(100f, 20f));
        w.player.SlugcatGrab(mushroom, 0);
        w.Tick(x: 1, jmp: true, pckp: true);
        w.Tick(x: 1);
        w.Tick(x: 1, pckp: true);
        Assert.Null(w.Belly(w.player).pushingCreature);
        Assert.Equal(0f, w.Belly(lizard).stuckStrain);
        Assert.Null(w.Belly(w.player).foodOnBack.spear);

        w.player.SlugcatGrab(lizard, 1);
        w.player.GraphicsModuleUpdated(true, false);
        // With visuals only, the plain snap runs and the held lizard lands on the player's main
        // chunk.
        Assert.Equal(w.player.mainBodyChunk.pos, lizard.firstChunk.pos);
    }

    [Fact]
    public void CarryBranches()
    {
        // Stuck pointing up, head first: 10 apart, plus a third of the boost strain
        (World w, Lizard lizard) = Holding(145f);
        w.Belly(lizard).stuckVector = new Vector2(0f, 1f);
        w.Belly(w.player).boostStrain = 12;
        w.player.GraphicsModuleUpdated(true, false);
        // A gap of 45, minus 10 and minus 12 / 3 = 4, leaves 31 to close.
        Assert.Equal(100f + 31f * share, w.player.mainBodyChunk.pos.x, 3);

        // Lighter than the player: the player's share is halved
        (w, lizard) = Holding(145f);
        foreach (BodyChunk chunk in lizard.bodyChunks)
            chunk.mass = 0.15f;
        w.player.GraphicsModuleUpdated(true, false);
        // 0.15 / (0.35 + 0.15) is 0.3, halved to 0.15, so the player moves 23 × 0.15 = 3.45.
        Assert.Equal(100f + 23f * 0.15f / 0.5f / 2f, w.player.mainBodyChunk.pos.x, 3);

        // Entering a shortcut, a creature closer than the ideal distance is left alone
        (w, lizard) = Holding(115f);
        w.player.enteringShortCut = new RWCustom.IntVector2(1, 0);
        w.player.GraphicsModuleUpdated(true, false);
        // With the head at 115, only 15 away, neither the player's position nor the lizard's
        // velocity changes.
        Assert.Equal(100f, w.player.mainBodyChunk.pos.x);
        Assert.Equal(0f, lizard.firstChunk.vel.x);
    }
}
