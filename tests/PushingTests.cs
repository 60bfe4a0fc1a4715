/*
 * Checks how a player works on creatures stuck in a corridor: pushing from behind, pulling through
 * a grasp, shoving with a charged jump or a slide, and straining alone when the player is the one
 * stuck. Each test marks a creature's belly as stuck facing +x with World.AddStuck, drives input
 * through Tick, and reads the BellyClass.Belly fields of both pusher and target. The expected
 * numbers scale from one base case: a stuck player's own jump tap adds 18 strain and 0.009 loosen
 * progress.
 */
using System.Linq;
using RotundWorld;
using UnityEngine;
using Xunit;

public class PushingTests
{
    [Fact]
    public void HoldingTowardAStuckCreatureMakesThePlayerItsPusher()
    {
        // Each kind of creature, the player included, is tried in its own World; one tick of
        // holding right toward it is enough to make the player its pusher.
        foreach (Creature target in new Creature[] { new Lizard(), new LanternMouse(), new Cicada(), new Scavenger(), new Player() })
        {
            World w = new World();
            w.AddStuck(target);
            w.Tick(x: 1);
            Assert.Same(target, w.Belly(w.player).pushingCreature);
            Assert.Equal(3, w.Belly(w.player).pushingOther);
            Assert.Equal(-1, w.Belly(target).tailPushedAngle);
            Assert.True(w.Belly(target).beingPushed > 0);
            Assert.True(w.Belly(target).stuckStrain > 0f && w.Belly(target).squishForce > 0);
        }
    }

    [Fact]
    public void ALizardCarryingAPlayerIsNotPushedAndAnNpcPushesUnasked()
    {
        World w = new World();
        Lizard lizard = w.AddStuck(new Lizard());
        // The lizard's first grasp holds a player, so the pusher ignores it: no pusher is set and
        // the lizard gets no strain.
        lizard.grasps[0] = new Creature.Grasp(lizard, new Player(), 0, lizard.firstChunk);
        w.Tick(x: 1);
        Assert.Null(w.Belly(w.player).pushingCreature);
        Assert.Equal(0f, w.Belly(lizard).stuckStrain);

        w = new World();
        lizard = w.AddStuck(new Lizard());
        // The NPC player is given no direction, yet after one tick its own input[0].x is 1, toward
        // the lizard.
        w.player.isNPC = true;
        w.Tick();
        Assert.Same(lizard, w.Belly(w.player).pushingCreature);
        Assert.Equal(1, w.player.input[0].x);
    }

    [Fact]
    public void HeldJumpChargesAShoveThatLandsOnceTheChargePasses10()
    {
        World w = new World();
        Lizard lizard = w.AddStuck(new Lizard());
        BellyClass.Belly pusher = w.Belly(w.player), target = w.Belly(lizard);
        // Holds jump while pushing until holdJump passes 10, for at most 20 ticks; the values from
        // before the shove are saved for comparison.
        for (int i = 0; i < 20 && pusher.holdJump <= 10f; i++)
            w.Tick(x: 1, jmp: true);
        int exhaustion = pusher.corridorExhaustion, heat = target.myHeat, sounds = w.room.playedSounds.Count;
        float loosen = target.loosenProg;

        // The tick after the threshold lands the shove. holdJump becomes 35, the pusher gains at
        // least 20 exhaustion, and the target heats, strains and loosens. Exactly a jump sound and
        // then a medium impact sound play.
        w.Tick(x: 1, jmp: true);
        Assert.Equal(35f, pusher.holdJump);
        Assert.True(pusher.corridorExhaustion >= exhaustion + 20);
        Assert.True(pusher.boostStrain >= 10 && pusher.myHeat >= 49);
        Assert.True(target.myHeat > heat && target.boostStrain > 0 && target.loosenProg > loosen);
        Assert.Equal(new[] { SoundID.Slugcat_Normal_Jump, SoundID.Slugcat_Terrain_Impact_Medium }, w.room.playedSounds.Skip(sounds).Select(s => s.id));

        // Each further tick of the charge loosens by the target's slickness, not the pusher's
        pusher.slicked = true;
        loosen = target.loosenProg;
        w.Tick(x: 1, jmp: true);
        Assert.Equal(0.0003f, target.loosenProg - loosen, 6);
        // Slicking only the pusher leaves the per-tick step at 0.0003; slicking the target triples
        // it to 0.0009.
        target.slicked = true;
        loosen = target.loosenProg;
        w.Tick(x: 1, jmp: true);
        Assert.Equal(0.0009f, target.loosenProg - loosen, 6);
    }

    [Fact]
    public void SlidingIntoAStuckTargetShovesItAndIntoAWedgedOneBumps()
    {
        World w = new World();
        Lizard lizard = w.AddStuck(new Lizard());
        // A slide (slideCounter 5) into the stuck lizard with 6 food sets the target's fwump delay
        // and wide eyes and heats it. It also adds one ExplosionSpikes and gives the player 8
        // bonus momentum and an upward velocity of 6.
        w.player.FoodInStomach = 6;
        w.player.slideCounter = 5;
        w.Tick(x: 1);
        BellyClass.Belly target = w.Belly(lizard);
        Assert.True(w.Belly(w.player).corridorExhaustion >= 79);
        Assert.Equal(12, target.fwumpDelay);
        Assert.Equal(6, target.fwumpFlag);
        Assert.Equal(45, target.wideEyes);
        Assert.True(target.myHeat >= 349);
        Assert.Single(w.room.updateList.OfType<ExplosionSpikes>());
        Assert.Equal(8f, patch_Player.bonusMomentum);
        Assert.Equal(6f, w.player.bodyChunks[0].vel.y);

        w = new World();
        lizard = w.AddStuck(new Lizard());
        // The lizard is not stuck but wedged (wedgeStrain 1), so the slide bumps it instead: the
        // player is knocked off its feet and the lizard is strained with no fwump scheduled.
        w.Belly(lizard).isStuck = false;
        w.Belly(lizard).wedgeStrain = 1f;
        w.player.slideCounter = 5;
        w.Tick(x: 1);
        Assert.False(w.player.standing);
        Assert.True(w.Belly(lizard).boostStrain > 0);
        Assert.Equal(0, w.Belly(lizard).fwumpDelay);
    }

    [Fact]
    public void AStuckPlayerTappingJumpStrainsAndLoosensItself()
    {
        World w = new World();
        BellyClass.Belly belly = w.Belly(w.player);
        belly.isStuck = true;
        // One tap while stuck and holding right gives 18 strain, 0.009 loosen progress, a Y flip
        // of -1 and one ExplosionSpikes.
        w.Tick(x: 1, jmp: true);
        Assert.Equal(18f, belly.stuckStrain);
        Assert.Equal(0.009f, belly.loosenProg, 5);
        Assert.Equal(-1, belly.myFlipValY);
        Assert.Single(w.room.updateList.OfType<ExplosionSpikes>());

        // A tap inside the spam window is weaker
        for (int i = 0; i < 6; i++)
            w.Tick(x: 1);
        w.Tick(x: 1, jmp: true);
        // 18 plus the weaker tap's 12 makes 30.
        Assert.Equal(30f, belly.stuckStrain);
        Assert.Equal(28, belly.struggleHintCount);

        // Wiggling first times the boost
        w = new World();
        belly = w.Belly(w.player);
        belly.isStuck = true;
        // Five ticks of holding up count as wiggles; the jump that follows turns them into a boost
        // of 15 beef and resets the wiggle count.
        for (int i = 0; i < 5; i++)
            w.Tick(y: 1);
        w.Tick(x: 1, jmp: true);
        Assert.Equal(15, belly.boostBeef);
        Assert.Equal(0f, belly.wiggleCount);
        Assert.Contains(w.room.playedSounds, s => s.id == SoundID.Slugcat_Rocket_Jump);
    }

    [Fact]
    public void APushersBoostReachesItsTargetWhileItHoldsADirection()
    {
        World w = new World();
        Lizard lizard = w.AddStuck(new Lizard());
        // One push tap gives the lizard the same 0.009 loosen progress that a stuck player's own
        // tap gives itself.
        w.Tick(x: 1, jmp: true);
        Assert.Equal(0.009f, w.Belly(lizard).loosenProg, 5);
        Assert.Equal(8 - 1, w.Belly(lizard).boostStrain); // less the lizard's own countdown

        w = new World();
        lizard = w.AddStuck(new Lizard());
        // The direction is held on one tick and released as jump is pressed, so nothing reaches
        // the lizard and the boost stays on the player as a counter of 15.
        w.Tick(x: 1);
        w.Tick(jmp: true);
        Assert.Equal(0f, w.Belly(lizard).loosenProg);
        Assert.Equal(15, w.Belly(w.player).boostCounter);
    }

    [Fact]
    public void APullersBoostIsPassedDownToWhatItHolds()
    {
        World w = new World();
        // The lizard is placed far from the player, grabbed, and then pulled with a jump tap and
        // no direction. It receives half of a self tap: 9 strain and 0.0045 loosen progress.
        Lizard lizard = w.AddStuck(new Lizard(), 300f);
        w.player.SlugcatGrab(lizard, 0);
        w.Tick(jmp: true);
        Assert.True(w.Belly(w.player).pullingOther);
        Assert.Equal(9f, w.Belly(lizard).stuckStrain);
        Assert.Equal(0.0045f, w.Belly(lizard).loosenProg, 5);
    }

    [Fact]
    public void TargetsArePickedPlayerFirstThenMouseCicadaScavengerLizard()
    {
        World w = new World();
        // All five are stuck at the same spot. Each tick the player picks the highest-ranked
        // creature left, and removing that one from the update list lets the next one be picked.
        Creature[] order = { new Player(), new LanternMouse(), new Cicada(), new Scavenger(), new Lizard() };
        foreach (Creature c in order)
            w.AddStuck(c);
        foreach (Creature c in order)
        {
            w.Tick(x: 1);
            Assert.Same(c, w.Belly(w.player).pushingCreature);
            w.room.updateList.Remove(c);
        }
    }

    [Fact]
    public void ACreatureComesLooseAtProgress1()
    {
        World w = new World();
        BellyClass.Belly belly = w.Belly(w.player);
        belly.isStuck = true;
        belly.wedgeStrain = 1f;
        // 0.995 plus one tap's 0.009 passes 1, so the player comes loose and both wedge strain and
        // progress reset to 0.
        belly.loosenProg = 0.995f;
        w.Tick(x: 1, jmp: true);
        Assert.False(belly.isStuck);
        Assert.Equal(0f, belly.wedgeStrain);
        Assert.Equal(0f, belly.loosenProg);
    }

    [Fact]
    public void TheSpamWindowIgnoresTapsAt10AndEndsAt1()
    {
        World w = new World();
        BellyClass.Belly belly = w.Belly(w.player);
        belly.isStuck = true;
        // The first tap gives 18; a tap four idle ticks later falls inside the window and adds
        // nothing.
        w.Tick(x: 1, jmp: true);
        for (int i = 0; i < 4; i++)
            w.Tick(x: 1);
        w.Tick(x: 1, jmp: true);
        Assert.Equal(18f, belly.stuckStrain);
        for (int i = 0; i < 9; i++)
            w.Tick(x: 1);
        w.Tick(x: 1, jmp: true);
        Assert.Equal(36f, belly.stuckStrain);
        Assert.Equal(0, belly.struggleHintCount);
    }

    [Fact]
    public void ATamedLizardTakesNoExtraBoost()
    {
        World w = new World();
        Lizard lizard = w.AddStuck(new Lizard());
        lizard.AI.friendTracker.friend = w.player;
        w.Tick(x: 1, jmp: true);
        // A friend lizard loosens by 0.003 per push tap, a third of the 0.009 that an untamed one
        // gets.
        Assert.Equal(0.003f, w.Belly(lizard).loosenProg, 5);
    }

    [Fact]
    public void AnotherLivingPlayerSoftensSelfStrain()
    {
        World w = new World();
        // Another living player, even far away at x 500, scales a self tap to 0.6 of the strain
        // (10.8 of 18) and two thirds of the loosen progress (0.006 of 0.009).
        Player other = w.AddPlayer(new Vector2(500f, 20f));
        BellyClass.Belly belly = w.Belly(w.player);
        belly.isStuck = true;
        w.Tick(x: 1, jmp: true);
        Assert.Equal(10.8f, belly.stuckStrain, 4);
        Assert.Equal(0.006f, belly.loosenProg, 5);

        // Once the other player is dead, a tap after the window adds the full 18, taking strain
        // from 10.8 to 28.8.
        other.Die();
        for (int i = 0; i < 14; i++)
            w.Tick(x: 1);
        w.Tick(x: 1, jmp: true);
        Assert.Equal(28.8f, belly.stuckStrain, 4);
    }
}
