/*
 * Holds the rest of the player hook logic. The per-tick hooks lower belly timers, track pulling
 * and wiggles, and call the push-and-boost step. Alongside them sit the food-on-back store and a
 * graphics hook that holds a carried stuck creature at a set distance. Small helpers read and
 * change each creature's BellyClass belly record, and finder helpers pick nearby creatures from
 * the room's update list. The push code raises belly counters and BPCreature_Update lowers them by
 * one per tick, so most effects fade a few ticks after input stops.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Reflection.Emit;
using BepInEx;
using RWCustom;
using static RotundWorld.BellyPlus;
using static RotundWorld.BPOptions;
using MoreSlugcats;
using System.Security;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using On;


namespace RotundWorld
{
    public partial class patch_Player
    {

        private static readonly int seedKey = 0;
        public static float partialPip = 0f;
        public static bool expRotund = false;

        #region Belly
        /// <summary>
        /// Keeps one edible object stowed on a player's back. spear is the stored object, linked to
        /// its owner by an AbstractOnBackStick, and origCollisionLayer is the layer to restore when
        /// it leaves the back. counter is the double-tap counter fed by BPPlayer_Update, and flip
        /// is a smoothed sideways offset used to place the food against the body.
        /// </summary>
        public class FoodOnBack
        {
            public FoodOnBack(Player owner)
            {
                this.owner = owner;
                inFrontOfObjects = -1;
            }

            public Player owner;
            public PhysicalObject spear;
            public bool increment;
            public int counter;
            public float flip;
            public bool interactionLocked;
            public Player.AbstractOnBackStick abstractStick;

            public int origCollisionLayer;
            public int inFrontOfObjects;
            public bool HasAFood => spear != null;

            /// <summary>
            /// Once a double tap has pushed counter past 20 with the back empty, the held item is
            /// stored. Hand 1 is checked unless only hand 0 holds something, and only a one-handed
            /// IPlayerEdible is taken.
            /// </summary>
            public void Update()
            {
                if (spear == null && counter > 20)
                {
                    int idx = 1;
                    if (owner.grasps[0] != null && owner.grasps[1] == null) idx = 0;

                    if (owner.grasps[idx] != null && owner.grasps[idx].grabbed != null && owner.grasps[idx].grabbed is IPlayerEdible && owner.Grabability(owner.grasps[idx].grabbed) == Player.ObjectGrabability.OneHand)
                    {
                        FoodToBack(owner.grasps[idx].grabbed);
                    }
                }
            }

            public void GraphicsModuleUpdated(bool actuallyViewed, bool eu)
            {
                if (spear == null) return;

                // Food that is deleted or grabbed by anyone, including the owner, is dropped from
                // the back. The stick is deactivated, so the two objects are no longer linked,
                // and the food's collision is restored.
                if (spear.slatedForDeletetion || spear.grabbedBy.Count > 0)
                {
                    if (abstractStick != null) abstractStick.Deactivate();
                    spear.ChangeCollisionLayer(origCollisionLayer);
                    spear.bodyChunks[0].collideWithTerrain = true;
                    spear = null;
                    return;
                }

                // With graphics, the food follows the drawn torso, pulled 20% toward the head, and
                // the drawn hips; without graphics it follows the raw body chunks.
                Vector2 chunk0 = owner.mainBodyChunk.pos;
                Vector2 chunk1 = owner.bodyChunks[1].pos;
                if (owner.graphicsModule != null)
                {
                    chunk0 = Vector2.Lerp((owner.graphicsModule as PlayerGraphics).drawPositions[0, 0], (owner.graphicsModule as PlayerGraphics).head.pos, 0.2f);
                    chunk1 = (owner.graphicsModule as PlayerGraphics).drawPositions[1, 0];
                }
                Vector2 vec = Custom.DirVec(chunk1, chunk0);

                // flip eases toward a small lean with running input, toward the full input
                // direction while standing and turning, or toward the facing direction scaled by
                // how horizontal the body is. When self is unconscious, in zero gravity or without
                // gravity, it eases back to 0.
                if (owner.Consious && owner.bodyMode != Player.BodyModeIndex.ZeroG && owner.EffectiveRoomGravity > 0)
                {
                    if (owner.bodyMode == Player.BodyModeIndex.Default && owner.animation == Player.AnimationIndex.None && owner.standing && owner.bodyChunks[1].pos.y < owner.bodyChunks[0].pos.y - 6)
                        flip = Custom.LerpAndTick(flip, owner.input[0].x * 0.3f, 0.05f, 0.02f); // while running, we flip around
                    else if (owner.bodyMode == Player.BodyModeIndex.Stand && owner.input[0].x != 0) // while turning, the food gets flipped too
                        flip = Custom.LerpAndTick(flip, owner.input[0].x, 0.02f, 0.1f);
                    else
                        flip = Custom.LerpAndTick(flip, owner.flipDirection * Mathf.Abs(vec.x), 0.15f, 1 / 6f);

                    ChangeOverlap(false);
                }
                else
                {
                    flip = Custom.LerpAndTick(flip, 0, 0.15f, 1 / 7f);
                    ChangeOverlap(false);
                }

                // The food sits 60% of the way from hips to torso, offset sideways by 7.5 × flip,
                // and copies the owner's velocity so it does not lag.
                spear.firstChunk.MoveFromOutsideMyUpdate(eu, Vector2.Lerp(chunk1, chunk0, 0.6f) - Custom.PerpendicularVector(chunk1, chunk0) * 7.5f * flip); // Stolen from slugcat Saint, I mean Artificer.
                spear.firstChunk.vel = owner.mainBodyChunk.vel;
            }

            /// <summary>
            /// Nothing comes out while hand 1 is occupied, so the food lands in hand 0 if that is
            /// free and in hand 1 otherwise.
            /// </summary>
            public void FoodToHand(bool eu)
            {
                if (spear == null) return;

                if (spear.room != owner.room) // unity is goofy, but its good enough unless something breaks in the future... I think?
                    owner.room.AddObject(spear);
                if (owner.grasps[1] != null) return;
                int idx = -1;
                for (int i = 0; i < 2 && idx == -1; i++)
                {
                    if (owner.grasps[i] == null) idx = i;
                }


                if (idx == -1) return;

                if (owner.graphicsModule != null)
                    spear.firstChunk.MoveFromOutsideMyUpdate(eu, (owner.graphicsModule as PlayerGraphics).hands[idx].pos);

                // Collision is restored and the food is moved to the Items container before the
                // grab; noPickUpOnRelease is then set for 20 ticks.
                spear.ChangeCollisionLayer(origCollisionLayer);
                spear.bodyChunks[0].collideWithTerrain = true;
                ChangeOverlap(true);



                owner.SlugcatGrab(spear, idx);
                spear = null;

                interactionLocked = true;
                owner.noPickUpOnRelease = 20;


                if (owner.room != null)
                {
                    owner.room.PlaySound(SoundID.Slugcat_Pick_Up_Spear, owner.mainBodyChunk);
                    owner.room.PlaySound(SoundID.Scavenger_Knuckle_Hit_Ground, owner.mainBodyChunk);
                }

                if (abstractStick != null)
                {
                    abstractStick.Deactivate();
                    abstractStick = null;
                }

            }

            /// <summary>
            /// Stores spr and returns true. It returns false if something is already stored or spr
            /// is a living creature; a living fly is the one exception and is killed, then stored.
            /// </summary>
            public bool FoodToBack(PhysicalObject spr)
            {
                if (spear != null) return false;

                if (spr is Creature && !(spr as Creature).dead)
                {
                    if (spr is Fly) (spr as Fly).Die();
                    else return false;
                }

                // Mushrooms and karma flowers lose their growPos, and slime molds their stuckPos,
                // before being carried.
                if (spr is Mushroom) (spr as Mushroom).growPos = null;
                if (spr is KarmaFlower) (spr as KarmaFlower).growPos = null;
                if (spr is SlimeMold) (spr as SlimeMold).stuckPos = null;

                // The owner's head is nudged 2 units away from the food, and counter is zeroed so
                // the double tap is used up.
                owner.bodyChunks[0].pos += Custom.DirVec(spr.firstChunk.pos, owner.bodyChunks[0].pos) * 2;
                counter = 0;

                // Only the first grasp that holds spr is released.
                for (int i = 0; i < 2; i++)
                {
                    if (owner.grasps[i] != null && owner.grasps[i].grabbed == spr)
                    {
                        owner.ReleaseGrasp(i);
                        break;
                    }
                }
                spear = spr;

                origCollisionLayer = spear.collisionLayer;
                // Layer 0 and no terrain collision stop the stored food from bumping into things.
                // The original layer is restored when the food is taken out, dropped or grabbed.
                spear.ChangeCollisionLayer(0);
                spear.bodyChunks[0].collideWithTerrain = false;
                ChangeOverlap(false);

                interactionLocked = true;
                owner.noPickUpOnRelease = 20;


                if (owner.room != null)
                {
                    owner.room.PlaySound(SoundID.Slugcat_Stash_Spear_On_Back, owner.mainBodyChunk);
                    owner.room.PlaySound(SoundID.Scavenger_Knuckle_Hit_Ground, owner.mainBodyChunk);
                }

                if (spear is PlayerCarryableItem) (spear as PlayerCarryableItem).Blink();
                // Any earlier stick is deactivated before a new one links owner and food.
                if (abstractStick != null) abstractStick.Deactivate();
                abstractStick = new Player.AbstractOnBackStick(owner.abstractPhysicalObject, spr.abstractPhysicalObject);

                // With hints on, the first store shows both messages and sets both flags;
                // backFoodHint2 then blocks any further hints.
                if (hudHints.Value && !backFoodHint2 && owner.room.game.cameras[0].hud != null)
                {
                    if (!backFoodHint1)
                    {
                        owner.room.game.cameras[0].hud.textPrompt.AddMessage(owner.room.game.rainWorld.inGameTranslator.Translate("Food items can be stored on your back for later by double-tapping the grab button"), 0, 200, false, false);
                        backFoodHint1 = true;
                    }
                    owner.room.game.cameras[0].hud.textPrompt.AddMessage(owner.room.game.rainWorld.inGameTranslator.Translate("Double tap grab again to unstore food items on your back."), 0, 200, false, false);
                    backFoodHint2 = true;
                }

                return true;
            }

            /// <summary>
            /// Releases the food with the owner's velocity plus a random kick of up to 3 in any
            /// direction, restores its collision and unlinks the stick.
            /// </summary>
            public void DropFood()
            {
                if (spear == null) return;

                spear.firstChunk.vel = owner.mainBodyChunk.vel + Custom.RNV() * 3f * UnityEngine.Random.value;
                spear.ChangeCollisionLayer(origCollisionLayer);
                spear.bodyChunks[0].collideWithTerrain = true;
                spear = null;

                if (abstractStick != null)
                {
                    abstractStick.Deactivate();
                    abstractStick = null;
                }
            }

            public virtual void NewRoom(Room newRoom)
            {
                inFrontOfObjects = -1;
            }

            /// <summary>
            /// Moves the food's drawable into every camera's Items container for true or Background
            /// container for false. The spear is used directly when it is drawable, otherwise its
            /// graphics module. With no room the loop bound is null, the comparison is false and
            /// nothing moves.
            /// </summary>
            public void ChangeOverlap(bool newOverlap)//flip data from Artificer
            {

                for (int i = 0; i < owner.room?.game.cameras.Length; i++)
                {
                    IDrawable thing;
                    if (spear is IDrawable)
                        thing = spear as IDrawable;
                    else
                        thing = spear.graphicsModule;
                    owner.room.game.cameras[i].MoveObjectToContainer(thing, owner.room.game.cameras[i].ReturnFContainer(newOverlap ? "Items" : "Background"));
                }
            }
        }
        #endregion
        private static readonly float maxStamina = 120f;
        public static float crashVel = 0f;
        public static float bonusMomentum = 0f;
        public static float fallspeed1 = 0f;
        public static float fallspeed2 = 0f;
        public static bool flip = false;

        #region Heavy Carrying Objects

        public static void BPUpdateAnimation(On.Player.orig_UpdateAnimation orig, Player self)
        {

            // A player more than 80 pips overstuffed climbs straight up onto horizontal beams; the
            // flag is set before the original animation update so that update reads it.
            if (self.animation == Player.AnimationIndex.GetUpOnBeam && GetOverstuffed(self) > 80) self.straightUpOnHorizontalBeam = true;
            orig(self);

        }





        public static void Player_GraphicsModuleUpdated(On.Player.orig_GraphicsModuleUpdated orig, Player self, bool actuallyViewed, bool eu)
        {
            // Visuals-only mode skips both the back food and the carry spring.
            if (VisualsOnly())
            {
                orig(self, actuallyViewed, eu);
                return;
            }

            if (BellyClass.GetBelly(self).foodOnBack != null) BellyClass.GetBelly(self).foodOnBack.GraphicsModuleUpdated(actuallyViewed, eu); // FOOD ON BACK THING

            int oldPrevAnim = 0;
            Creature grabbedObj = null;
            // A heavy carried stuckable creature that is stuck, wedged or pulling is tied to the
            // player by a distance spring. Example: a gap of 30 with an ideal of 22 and equal
            // chunk masses gives a ratio of 0.5, halved to 0.25 for a lighter creature. The player
            // moves 2 toward it, and the creature gets 6 of velocity toward the player.
            for (int i = 0; i < 2; i++)
            {
                Creature grabbedFood;
                if (self.grasps[i] != null && (grabbedFood = self.grasps[i].grabbed as Creature) != null && self.HeavyCarry(self.grasps[i].grabbed) && ObjIsStuckable(grabbedFood) && (IsStuckOrWedged(grabbedFood) || InPullingChain(grabbedFood)))
                {
                    // Vanilla code causes carry pos to lock with big creatures, so we need to move the grasped chunk
                    Vector2 dirOnFood = Custom.DirVec(self.mainBodyChunk.pos, self.grasps[i].grabbedChunk.pos);
                    float dstOnFood = Vector2.Distance(self.mainBodyChunk.pos, self.grasps[i].grabbedChunk.pos);
                    float idealFoodDst = 22;

                    if (ObjIsStuck(grabbedFood) && ObjGetStuckVector(grabbedFood) == new Vector2(0, 1) && (self.tongue == null || !self.tongue.Attached)) // Don't change this when players are eating head first
                    {
                        idealFoodDst -= 12f; // Put the food right next to the player
                    }

                    // Boost strain adds a third of itself to the ideal spacing, at most 6.
                    idealFoodDst += Mathf.Min(Mathf.Max(GetCappedBoostStrain(self) - 0 , 0) / 3, 6);

                    float foodPullRatio = self.grasps[i].grabbedChunk.mass / (self.mainBodyChunk.mass + self.grasps[i].grabbedChunk.mass);

                    if (self.grasps[i].grabbed.TotalMass < self.TotalMass) { foodPullRatio /= 2f; }

                    if (!self.enteringShortCut.HasValue || dstOnFood > idealFoodDst) // Prevents wiggling behind rocks
                    {
                        self.mainBodyChunk.pos += dirOnFood * (dstOnFood - idealFoodDst) * foodPullRatio ;
                        self.mainBodyChunk.vel += dirOnFood * (dstOnFood - idealFoodDst) * foodPullRatio;
                        self.grasps[i].grabbedChunk.vel -= dirOnFood * (dstOnFood - idealFoodDst) * (1f - foodPullRatio);
                        
                    }
                    // A player held by something keeps the spring, but the hook returns before the
                    // original graphics update runs and without releasing the grasp.
                    if (self.grabbedBy.Count > 0)
                    { // Stop here if the player is grabbed by something else
                        return;
                    }

                    // Only the first matching hand is released for the original update; its index
                    // is kept so the creature is regrabbed into the same hand afterwards.
                    grabbedObj = grabbedFood;
                    oldPrevAnim = i;
                    self.ReleaseGrasp(i);
                    break;
                }
            }


            orig(self, actuallyViewed, eu);


            if (grabbedObj != null)
            {
                self.SlugcatGrab(grabbedObj, oldPrevAnim);
            }


        }
        #endregion

        #region Hooks
        // Every creature: the belly's timers and strains relax by 1 each tick
        public static void BPCreature_Update(On.Creature.orig_Update orig, Creature self, bool eu)
        {
            orig(self, eu);
            BellyClass.Belly belly = BellyClass.GetBelly(self);
            // Every counter floors at 0, so pushingOther's 3 and beingPushed's 4 fade within a few
            // ticks of the last push.
            belly.pushingOther = Math.Max(belly.pushingOther - 1, 0);
            belly.boostCounter = Math.Max(belly.boostCounter - 1, 0);
            belly.beingPushed = Math.Max(belly.beingPushed - 1, 0);
            belly.boostStrain = Math.Max(belly.boostStrain - 1, 0);
            belly.squishForce = Math.Max(belly.squishForce - 1, 0);
            belly.corridorExhaustion = Math.Max(belly.corridorExhaustion - 1, 0);
            belly.myHeat = Math.Max(belly.myHeat - 1, 0);
        }

        /// <summary>
        /// Runs the original update first. Then, unless visuals-only or roomless, it refreshes
        /// pulling, counts wiggles, runs the push-and-boost step and handles the back food, in that
        /// order.
        /// </summary>
        public static void BPPlayer_Update(On.Player.orig_Update orig, Player self, bool eu)
        {
            orig(self, eu);
            if (VisualsOnly() || self.room == null) return;

            BellyClass.Belly belly = BellyClass.GetBelly(self);
            Creature held = GetGraspedCreature(self);
            // pullingOther is recomputed every tick and is true only while the first grasped
            // creature is stuck, wedged or itself pulling.
            belly.pullingOther = held != null && (IsStuckOrWedged(held) || ObjIsPullingOther(held));

            // Wiggling across the stuck axis, in the wiggle direction, times the next boost
            int across = belly.verticalStuck ? self.input[0].x : self.input[0].y;
            // wiggleCount rises by one on each tick of cross-axis input that matches the current
            // wiggle direction, up to 10; a boost reads it and clears it.
            if (belly.isStuck && across == (belly.verticalStuck ? belly.myFlipValX : belly.myFlipValY) && belly.wiggleCount < 10)
                belly.wiggleCount++;

            BPUpdatePushAndBoost(self);

            // Food on the back: a double tap of grab stores food or takes it back out
            FoodOnBack food = belly.foodOnBack;
            // A grab press adds 15 and the counter drains by 1 a tick, so a second press within 9
            // ticks passes 20. Example: a press gives 15, three ticks later the drain leaves 12,
            // and the next press lifts it to 27. With food stored, the food comes to hand;
            // otherwise Update stores the held food.
            food.counter = Math.Max(food.counter - 1, 0);
            if (self.input[0].pckp && !self.input[1].pckp) food.counter += 15;
            if (food.counter > 20 && food.HasAFood)
            {
                food.FoodToHand(eu);
                food.counter = 0;
            }
            food.Update();
            // A dead player drops its stored food.
            if (self.dead) food.DropFood();
        }
        #endregion

        #region Reading the belly
        public static bool ObjIsStuck(Creature c) => BellyClass.GetBelly(c).isStuck;
        /// <summary>
        /// Wedged means any positive wedgeStrain and is tracked apart from isStuck.
        /// </summary>
        public static bool ObjIsWedged(Creature c) => BellyClass.GetBelly(c).wedgeStrain > 0;
        public static bool IsStuckOrWedged(Creature c) => ObjIsStuck(c) || ObjIsWedged(c);
        public static bool ObjIsVerticalStuck(Creature c) => BellyClass.GetBelly(c).verticalStuck;
        public static bool IsVerticalStuck(Player self) => ObjIsVerticalStuck(self);
        public static Vector2 ObjGetStuckVector(Creature c) => BellyClass.GetBelly(c).stuckVector;
        public static int ObjGetXFlipDirection(Creature c) => BellyClass.GetBelly(c).myFlipValX;
        public static int ObjGetYFlipDirection(Creature c) => BellyClass.GetBelly(c).myFlipValY;
        public static bool PipeStatus(Creature c) => BellyClass.GetBelly(c).inPipeStatus;
        public static bool ObjIsPushingOther(Creature c) => BellyClass.GetBelly(c).pushingOther > 0;
        public static bool ObjIsPullingOther(Creature c) => BellyClass.GetBelly(c).pullingOther;
        public static bool ObjIsPushingOrPullingOther(Creature c) => ObjIsPushingOther(c) || ObjIsPullingOther(c);
        public static bool InPullingChain(Creature c) => ObjIsPullingOther(c);
        public static int ObjBeingPushed(Creature c) => BellyClass.GetBelly(c).beingPushed;
        public static int ObjGetHeat(Creature c) => BellyClass.GetBelly(c).myHeat;
        public static bool ObjIsSlick(Creature c) => BellyClass.GetBelly(c).slicked;
        public static float GetProgress(Player self) => BellyClass.GetBelly(self).loosenProg;
        /// <summary>
        /// Only players, lantern mice, cicadas, scavengers and lizards count as stuckable.
        /// </summary>
        public static bool ObjIsStuckable(Creature c) => c is Player || c is LanternMouse || c is Cicada || c is Scavenger || c is Lizard;
        /// <summary>
        /// Returns the creature in the first grasp that holds one, hand 0 before hand 1, or null
        /// when neither hand does.
        /// </summary>
        public static Creature GetGraspedCreature(Player self) => self.grasps.Select(grasp => grasp?.grabbed as Creature).FirstOrDefault(c => c != null);

        public static bool IsGraspingStuckable(Player self)
        {
            Creature held = GetGraspedCreature(self);
            return held != null && ObjIsStuckable(held);
        }

        public static float GetCappedBoostStrain(Player self) => Mathf.Min(BellyClass.GetBelly(self).boostStrain, 20);

        // A player still deep in its stuck spot is far from the sweet spot
        public static float GetSweetSpotPerc(Player target) => Mathf.Clamp01(GetProgress(target));

        /// <summary>
        /// Chub is food above the hibernation need and is negative when short; overstuffing counts
        /// food past the stomach maximum and is never below 0.
        /// </summary>
        public static int GetChubValue(Player self) => self.FoodInStomach - self.slugcatStats.foodToHibernate;
        public static int GetOverstuffed(Player self) => Math.Max(self.FoodInStomach - self.MaxFoodInStomach, 0);

        // 1 under the threshold, down to 0.5 at twice the threshold
        public static float GetExhaustionMod(Player self, float threshold)
        {
            // Example: with a threshold of 60 and corridorExhaustion of 90, InverseLerp gives 0.5
            // and the result is 0.75.
            return Mathf.Lerp(1f, 0.5f, Mathf.InverseLerp(threshold, threshold * 2f, BellyClass.GetBelly(self).corridorExhaustion));
        }

        /// <summary>
        /// Counts realized, living players in the whole game, not only in self's room.
        /// </summary>
        public static int GetLivingPlayers(Player self) => self.room.game.Players.Count(p => p.realizedCreature != null && !p.realizedCreature.dead);
        public static bool IsPiggyBacked(Player self) => self.onBack != null;
        #endregion

        #region Changing the belly
        public static void ObjPushedOn(Creature c)
        {
            // 4 is the exact value the charged push hit in BPUpdatePushAndBoost checks for.
            BellyClass.GetBelly(c).beingPushed = 4;
        }

        public static void ObjGainStuckStrain(Creature c, float amount)
        {
            BellyClass.GetBelly(c).stuckStrain += amount;
        }

        public static void ObjGainHeat(Creature c, int amount)
        {
            BellyClass.GetBelly(c).myHeat += amount;
        }

        public static void ObjGainSquishForce(Creature c, int amount, int cap)
        {
            BellyClass.Belly belly = BellyClass.GetBelly(c);
            // Raises squish force by amount but not above cap, and never lowers a value already
            // over the cap. Example: 3 with amount 2 and cap 4 becomes 4, while 10 stays 10.
            belly.squishForce = Math.Max(belly.squishForce, Math.Min(belly.squishForce + amount, cap));
        }

        public static void ObjGainBoostStrain(Creature c, int beef, int amount, int cap)
        {
            BellyClass.Belly belly = BellyClass.GetBelly(c);
            // Boost strain follows the same capped rise, and boostBeef is only ever raised.
            belly.boostStrain = Math.Max(belly.boostStrain, Math.Min(belly.boostStrain + amount, cap));
            belly.boostBeef = Math.Max(belly.boostBeef, beef);
        }

        // Fully loosened, the creature pops free
        public static void ObjGainLoosenProg(Creature c, float amount)
        {
            BellyClass.Belly belly = BellyClass.GetBelly(c);
            belly.loosenProg += amount;
            // Freeing clears isStuck and wedgeStrain and resets progress to 0, so the next stuck
            // spot starts from nothing.
            if (belly.loosenProg >= 1f)
            {
                belly.isStuck = false;
                belly.wedgeStrain = 0f;
                belly.loosenProg = 0f;
            }
        }

        public static void ObjSetWideEyes(Creature c, int ticks)
        {
            BellyClass.GetBelly(c).wideEyes = ticks;
        }

        public static void ObjSetFwumpDelay(Creature c, int ticks)
        {
            BellyClass.GetBelly(c).fwumpDelay = ticks;
        }

        public static void ObjSetFwumpFlag(Creature c, int ticks)
        {
            BellyClass.GetBelly(c).fwumpFlag = ticks;
        }

        public static void ObjApplySlickness(Creature c)
        {
            BellyClass.GetBelly(c).slicked = true;
        }

        public static bool CheckApplyLather(Player self, Creature target) => ObjIsSlick(self) && !ObjIsSlick(target);

        // A creature that is itself pulling hands the strain down its chain
        public static void PassDownBenifits(Creature c, float strain, int boost, int cap)
        {
            ObjGainStuckStrain(c, strain);
            ObjGainBoostStrain(c, 0, boost, cap);
            // Each link in the chain gets the same strain and boost, and the recursion follows
            // only pulling players.
            if (ObjIsPullingOther(c) && c is Player puller && GetGraspedCreature(puller) != null)
                PassDownBenifits(GetGraspedCreature(puller), strain, boost, cap);
        }
        #endregion

        #region Bodies, effects, finding
        /// <summary>
        /// Needs a PlayerGraphics module; every caller in this code checks graphicsModule first.
        /// </summary>
        public static BodyPart GetHead(Player self) => (self.graphicsModule as PlayerGraphics).head;

        public static Vector2 ObjGetBodyChunkPos(Creature c, string part)
        {
            // "rear" is the last chunk, "middle" is halfway between the first and last, and any
            // other name gives the first chunk.
            Vector2 rear = c.bodyChunks[c.bodyChunks.Length - 1].pos;
            if (part == "rear") return rear;
            if (part == "middle") return Vector2.Lerp(c.bodyChunks[0].pos, rear, 0.5f);
            return c.bodyChunks[0].pos;
        }

        public static Vector2 ObjGetHeadPos(Creature c) => c.bodyChunks[0].pos;

        // The radius of a body chunk, the last one for an index past the end
        public static float BonusChunkRad(Creature c, int index) => c.bodyChunks[Math.Min(index, c.bodyChunks.Length - 1)].rad;

        public static void MakeSquealch(Creature c, bool loud)
        {
            c.room.PlaySound(SoundID.Swollen_Water_Nut_Terrain_Impact, c.mainBodyChunk, false, loud ? 1.2f : 0.7f, 1f);
        }

        public static void TrySplat(Player p, int chunk, Vector2 direction, float min, float max)
        {
            if (p == null) return;
            // The kick is direction scaled by a random value between min and max.
            p.bodyChunks[chunk].vel += direction * Mathf.Lerp(min, max, UnityEngine.Random.value);
        }

        public static void DoNoirSounds(Player self, bool loud)
        {
            self.room.PlaySound(SoundID.Slugcat_Skid_On_Ground_Init, self.mainBodyChunk, false, loud ? 1f : 0.5f, 1.4f);
        }

        public static Player FindPlayerInRange(Player self) => FindInRange<Player>(self, 0, -1);
        public static Lizard FindLizardInRange(Player self, int myChunk, int lizardChunk) => FindInRange<Lizard>(self, myChunk, lizardChunk);

        // A living creature of the kind in self's room whose chunk is within 35 of self's chunk;
        // a chunk of -1 is the creature's last
        public static T FindInRange<T>(Player self, int myChunk, int theirChunk) where T : Creature
        {
            // Returns the first match in update-list order rather than the nearest, and never
            // self. FindPlayerInRange measures to the other player's last chunk.
            foreach (UpdatableAndDeletable obj in self.room.updateList)
            {
                if (obj is T c && c != self && !c.dead)
                {
                    BodyChunk chunk = c.bodyChunks[theirChunk < 0 ? c.bodyChunks.Length - 1 : theirChunk];
                    if (Vector2.Distance(self.bodyChunks[myChunk].pos, chunk.pos) < 35f) return c;
                }
            }
            return null;
        }
        #endregion


    }
}
