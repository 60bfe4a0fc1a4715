using System;
using System.Linq;
using MonoMod.RuntimeDetour;
using UnityEngine;
using System.Reflection.Emit;
using BepInEx;
using IL;
using RWCustom;
using static RotundWorld.BellyPlus;
using static RotundWorld.BPOptions;
using static RotundWorld.SubmergedAPI;
using Mono.Cecil.Cil;
using MoreSlugcats;
using System.Security;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using On;

using Noise;
using JetBrains.Annotations;
using OverseerHolograms;
using SprobParasiticScug;

namespace RotundWorld
{
    public class patch_Player
    {

        private static readonly int seedKey = 0;
        public static float partialPip = 0f;
        public static bool expRotund = false;

        #region Belly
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

            public void Update()
            {
                // The counter is never advanced here, and FoodToBack resets it to 0. Stashing
                // therefore waits on something else raising it past 20.
                if (spear == null && counter > 20)
                {
                    int idx = 1;
                    // The item is taken from the second hand unless only the first hand holds
                    // something.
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
                // the back. The stick is deactivated, so the two objects are no longer linked.
                if (spear.slatedForDeletetion || spear.grabbedBy.Count > 0)
                {
                    if (abstractStick != null) abstractStick.Deactivate();
                    spear = null;
                    return;
                }

                Vector2 chunk0 = owner.mainBodyChunk.pos;
                Vector2 chunk1 = owner.bodyChunks[1].pos;
                if (owner.graphicsModule != null)
                {
                    chunk0 = Vector2.Lerp((owner.graphicsModule as PlayerGraphics).drawPositions[0, 0], (owner.graphicsModule as PlayerGraphics).head.pos, 0.2f);
                    chunk1 = (owner.graphicsModule as PlayerGraphics).drawPositions[1, 0];
                }
                Vector2 vec = Custom.DirVec(chunk1, chunk0);

                if (owner.Consious && owner.bodyMode != Player.BodyModeIndex.ZeroG && owner.EffectiveRoomGravity > 0)
                {
                    // Only while running upright, with the lower body clearly below the upper
                    // body, does the food swing slightly toward the input direction.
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

                // The food sits 60% of the way from the lower to the upper body, offset sideways
                // by up to 7.5 according to flip.
                spear.firstChunk.MoveFromOutsideMyUpdate(eu, Vector2.Lerp(chunk1, chunk0, 0.6f) - Custom.PerpendicularVector(chunk1, chunk0) * 7.5f * flip); // Stolen from slugcat Saint, I mean Artificer.
                spear.firstChunk.vel = owner.mainBodyChunk.vel;
            }

            public void FoodToHand(bool eu)
            {
                if (spear == null) return;

                // Re-adds the food to the owner's room when it was left behind, before any early
                // return below.
                if (spear.room != owner.room) // unity is goofy, but its good enough unless something breaks in the future... I think?
                    owner.room.AddObject(spear);
                // The food is only taken out when the second hand is empty. The loop then picks
                // the first free hand.
                if (owner.grasps[1] != null) return;
                int idx = -1;
                for (int i = 0; i < 2 && idx == -1; i++)
                {
                    if (owner.grasps[i] == null) idx = i;
                }


                if (idx == -1) return;

                if (owner.graphicsModule != null)
                    spear.firstChunk.MoveFromOutsideMyUpdate(eu, (owner.graphicsModule as PlayerGraphics).hands[idx].pos);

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

            public bool FoodToBack(PhysicalObject spr)
            {
                if (spear != null) return false;

                // Living creatures are refused, except flies, which are killed so they can be
                // carried.
                if (spr is Creature && !(spr as Creature).dead)
                {
                    if (spr is Fly) (spr as Fly).Die();
                    else return false;
                }

                // Clearing the grow and stuck positions frees plants from where they grew, so they
                // can follow the player.
                if (spr is Mushroom) (spr as Mushroom).growPos = null;
                if (spr is KarmaFlower) (spr as KarmaFlower).growPos = null;
                if (spr is SlimeMold) (spr as SlimeMold).stuckPos = null;

                owner.bodyChunks[0].pos += Custom.DirVec(spr.firstChunk.pos, owner.bodyChunks[0].pos) * 2;
                counter = 0;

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
                // The original layer is restored when the food is taken out or dropped.
                spear.ChangeCollisionLayer(0);
                spear.bodyChunks[0].collideWithTerrain = false;
                ChangeOverlap(false);

                interactionLocked = true;
                // Both stash and unstash set a short pick-up lockout, so the same grab press does
                // not immediately grab the item again.
                owner.noPickUpOnRelease = 20;


                if (owner.room != null)
                {
                    owner.room.PlaySound(SoundID.Slugcat_Stash_Spear_On_Back, owner.mainBodyChunk);
                    owner.room.PlaySound(SoundID.Scavenger_Knuckle_Hit_Ground, owner.mainBodyChunk);
                }

                if (spear is PlayerCarryableItem) (spear as PlayerCarryableItem).Blink();
                if (abstractStick != null) abstractStick.Deactivate();
                abstractStick = new Player.AbstractOnBackStick(owner.abstractPhysicalObject, spr.abstractPhysicalObject);

                // The first hint is shown only once, and the second hint is shown together with
                // it. Neither appears again after both flags are set.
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

            public void ChangeOverlap(bool newOverlap)//flip data from Artificer
            {

                // Runs no cameras when the owner has no room, because the null comparison is
                // false. Objects that are not drawable use their graphics module instead.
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

            // A heavily overfed player (more than 80) is forced into the straight-up beam climb.
            // It is set before orig so that this frame's animation update already uses it.
            if (self.animation == Player.AnimationIndex.GetUpOnBeam && GetOverstuffed(self) > 80) self.straightUpOnHorizontalBeam = true;
            orig(self);

        }





        public static void Player_GraphicsModuleUpdated(On.Player.orig_GraphicsModuleUpdated orig, Player self, bool actuallyViewed, bool eu)
        {
            if (VisualsOnly())
            {
                orig(self, actuallyViewed, eu);
                return;
            }

            if (BellyClass.GetBelly(self).foodOnBack != null) BellyClass.GetBelly(self).foodOnBack.GraphicsModuleUpdated(actuallyViewed, eu); // FOOD ON BACK THING

            int oldPrevAnim = 0;
            Creature grabbedObj = null;
            for (int i = 0; i < 2; i++)
            {
                Creature grabbedFood;
                if (self.grasps[i] != null && (grabbedFood = self.grasps[i].grabbed as Creature) != null && self.HeavyCarry(self.grasps[i].grabbed) && ObjIsStuckable(grabbedFood) && (IsStuckOrWedged(grabbedFood) || InPullingChain(grabbedFood)))
                {
                    // Vanilla code causes carry pos to lock with big creatures, so we need to move the grasped chunk
                    Vector2 dirOnFood = Custom.DirVec(self.mainBodyChunk.pos, self.grasps[i].grabbedChunk.pos);
                    float dstOnFood = Vector2.Distance(self.mainBodyChunk.pos, self.grasps[i].grabbedChunk.pos);
                    float idealFoodDst = 22;

                    // A stuck vector of (0,1) with no tongue attached cuts the ideal distance from
                    // 22 to 10.
                    if (ObjIsStuck(grabbedFood) && ObjGetStuckVector(grabbedFood) == new Vector2(0, 1) && (self.tongue == null || !self.tongue.Attached)) // Don't change this when players are eating head first
                    {
                        idealFoodDst -= 12f; // Put the food right next to the player
                    }

                    // Strain widens the gap by up to 6. The value is strain / 3, clamped to the
                    // range 0 to 6, so a strain of 12 gives 4 and anything from 18 up gives 6.
                    idealFoodDst += Mathf.Min(Mathf.Max(GetCappedBoostStrain(self) - 0 , 0) / 3, 6);

                    // Share of the distance correction that moves the player, by mass. For
                    // example, a chunk of mass 3 against a player chunk of mass 1 gives 0.75, so
                    // the player moves three quarters of the gap. It is halved when the whole
                    // creature weighs less than the player.
                    float foodPullRatio = self.grasps[i].grabbedChunk.mass / (self.mainBodyChunk.mass + self.grasps[i].grabbedChunk.mass);

                    if (self.grasps[i].grabbed.TotalMass < self.TotalMass) { foodPullRatio /= 2f; }

                    // A held creature gets pulled in while the player is entering a shortcut only
                    // if it is farther than the ideal distance; otherwise the pull is skipped, so
                    // nothing is pushed back and forth against the wall.
                    if (!self.enteringShortCut.HasValue || dstOnFood > idealFoodDst) // Prevents wiggling behind rocks
                    {
                        // Position and velocity both move the player by the same offset, while the
                        // food chunk only gets the remaining share as velocity. A positive gap
                        // pulls the two together; a negative gap pushes them apart.
                        self.mainBodyChunk.pos += dirOnFood * (dstOnFood - idealFoodDst) * foodPullRatio ;
                        self.mainBodyChunk.vel += dirOnFood * (dstOnFood - idealFoodDst) * foodPullRatio;
                        self.grasps[i].grabbedChunk.vel -= dirOnFood * (dstOnFood - idealFoodDst) * (1f - foodPullRatio);
                        
                    }
                    // Returning here skips orig for this frame when something else is holding the
                    // player. The grasp is left in place, so no release-and-regrab happens while
                    // another creature owns the player.
                    if (self.grabbedBy.Count > 0)
                    { // Stop here if the player is grabbed by something else
                        return;
                    }

                    grabbedObj = grabbedFood;
                    oldPrevAnim = i;
                    // The grasp is released before orig runs and re-grabbed afterwards, so the
                    // vanilla update cannot snap the carried creature to the hand position. The
                    // index is kept so the same hand takes it back.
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


    }
}
