/*
 * Runs once per player tick to let a slugcat push a stuck or wedged creature in front of it, and
 * to fire jump boosts that work a stuck body loose. It picks one nearby creature by a fixed
 * priority and decides whether the player is pressing into it. It then bends the player's
 * body-chunk velocities and adds strain, squish force, heat and loosen progress to the target's
 * belly record. Holding jump builds the holdJump charge that scales the steady push. A fresh jump
 * tap spends a boost whose strength depends on wiggle timing, repeated tapping, chub and how loose
 * the target already is. The shared counters live in the BellyClass belly records, which
 * BPCreature_Update lowers by one each tick.
 */
using System;
using System.Runtime.CompilerServices;
using RWCustom;
using UnityEngine;

namespace RotundWorld
{
	public partial class patch_Player
	{
		/// <summary>
		/// Called from BPPlayer_Update after the original player update, and only when self has a
		/// room, because the finders walk the room's update list.
		/// </summary>
		public static void BPUpdatePushAndBoost(Player self)
		{
			// A piggy-backed player does no pushing, jump charging or boosting at all; the whole
			// body of the method sits inside this check.
			bool flag = patch_Player.IsPiggyBacked(self);
			if (!flag)
			{
				// The player and lizard finders return the first living match within 35 units of
				// self's head chunk, measured to the other player's last chunk or to the lizard's
				// chunk 2.
				Player player = patch_Player.FindPlayerInRange(self);
				LanternMouse lanternMouse = patch_LanternMouse.FindMouseInRange(self);
				Cicada cicada = patch_Cicada.FindCicadaInRange(self);
				Lizard lizard = patch_Player.FindLizardInRange(self, 0, 2);
				Scavenger scavenger = patch_Scavenger.FindScavInRange(self);
				// A lizard holding a player in its first grasp is dropped as a push candidate.
				bool flag2 = lizard != null;
				if (flag2)
				{
					bool flag3;
					if (lizard.grasps[0] != null)
					{
						flag3 = (lizard.grasps[0].grabbed is Player);
					}
					else
					{
						flag3 = false;
					}
					bool flag4 = flag3;
					if (flag4)
					{
						lizard = null;
					}
				}
				// Only one target is kept, in the order player, lantern mouse, cicada, scavenger,
				// lizard, so a nearby player shadows any of the others.
				Creature physicalObject = null;
				bool flag5 = player != null;
				if (flag5)
				{
					physicalObject = player;
				}
				else
				{
					bool flag6 = lanternMouse != null;
					if (flag6)
					{
						physicalObject = lanternMouse;
					}
					else
					{
						bool flag7 = cicada != null;
						if (flag7)
						{
							physicalObject = cicada;
						}
						else
						{
							bool flag8 = scavenger != null;
							if (flag8)
							{
								physicalObject = scavenger;
							}
							else
							{
								bool flag9 = lizard != null;
								if (flag9)
								{
									physicalObject = lizard;
								}
							}
						}
					}
				}
				bool flag10;
				// The target must be stuck, wedged or itself pushing something, which lets pushes
				// form a chain. A player target is skipped while self holds a stuckable creature,
				// and nothing is pushed during a corridor turn.
				if (physicalObject != null && (patch_Player.IsStuckOrWedged(physicalObject) || patch_Player.ObjIsPushingOther(physicalObject)) && (!(physicalObject is Player) || !patch_Player.IsGraspingStuckable(self)))
				{
					flag10 = !self.corridorTurnDir.HasValue;
				}
				else
				{
					flag10 = false;
				}
				bool flag13 = flag10;
				if (flag13)
				{
					// pushingCreature is cleared on every tick without a valid target, so the
					// spring checks below read it as "a target was found this tick".
					BellyClass.GetBelly(self).pushingCreature = physicalObject;
					bool flag14 = patch_Player.ObjIsVerticalStuck(physicalObject);
					bool flag15;
					// Pressing counts as a push when the input matches the target's flip value on
					// its stuck axis, y for a vertically stuck target and x otherwise; a simulated
					// held jump or NPC control also counts.
					if ((flag14 || self.input[0].x != patch_Player.ObjGetXFlipDirection(physicalObject)) && (!flag14 || self.input[0].y != patch_Player.ObjGetYFlipDirection(physicalObject)) && self.simulateHoldJumpButton <= 0)
					{
						flag15 = self.isNPC;
					}
					else
					{
						flag15 = true;
					}
					bool flag16 = flag15;
					if (flag16)
					{
						// Both sides are marked: the target's beingPushed becomes 4 and self's
						// pushingOther 3. Both drop by one per tick in BPCreature_Update, so the
						// pair stays linked for a few ticks after the input stops.
						patch_Player.ObjPushedOn(physicalObject);
						BellyClass.GetBelly(self).pushingOther = 3;
						// tailPushedAngle is chosen only while it is still 0, from the height of
						// the target's middle above self's head. Example: a gap of 10 is not under
						// 5 but is under 15, giving 3; a gap of 20 gives 1; a negative gap gives
						// -1.
						bool flag17 = BellyClass.GetBelly(physicalObject).tailPushedAngle == 0;
						if (flag17)
						{
							float num3 = patch_Player.ObjGetBodyChunkPos(physicalObject, "middle").y - self.bodyChunks[0].pos.y;
							bool flag18 = num3 < 5f;
							if (flag18)
							{
								BellyClass.GetBelly(physicalObject).tailPushedAngle = -1;
							}
							else
							{
								bool flag19 = num3 < 15f;
								if (flag19)
								{
									BellyClass.GetBelly(physicalObject).tailPushedAngle = 3;
								}
								else
								{
									BellyClass.GetBelly(physicalObject).tailPushedAngle = 1;
								}
							}
						}
					}
				}
				else
				{
					BellyClass.GetBelly(self).pushingCreature = null;
				}
				bool flag20;
				// A recent push or a holdJump charge above 5 keeps self awake and out of slides.
				if (BellyClass.GetBelly(self).pushingOther <= 0)
				{
					flag20 = (BellyClass.GetBelly(self).holdJump > 5f);
				}
				else
				{
					flag20 = true;
				}
				bool flag21 = flag20;
				if (flag21)
				{
					self.forceSleepCounter = 0;
					self.sleepCurlUp = 0f;
					self.initSlideCounter = 0;
					bool flag22 = physicalObject != null;
					if (flag22)
					{
						bool flag23;
						// flag24 and flag26 mean self presses the target's own flip direction on x
						// or y while the target is pushing or pulling something; a zero input
						// never counts.
						if (patch_Player.ObjIsPushingOrPullingOther(physicalObject))
						{
							flag23 = (self.input[0].x != 0 && self.input[0].x == patch_Player.ObjGetXFlipDirection(physicalObject));
						}
						else
						{
							flag23 = false;
						}
						bool flag24 = flag23;
						bool flag25;
						if (patch_Player.ObjIsPushingOrPullingOther(physicalObject))
						{
							flag25 = (self.input[0].y != 0 && self.input[0].y == patch_Player.ObjGetYFlipDirection(physicalObject));
						}
						else
						{
							flag25 = false;
						}
						bool flag26 = flag25;
						bool flag27;
						// flag28 is true when self presses into the target on its stuck axis or on
						// the chain's axis, presses anything while the target pushes another,
						// simulates a held jump, or is an NPC.
						if ((!(patch_Player.ObjIsVerticalStuck(physicalObject) || flag26) || self.input[0].y != patch_Player.ObjGetYFlipDirection(physicalObject)) && (!(!patch_Player.ObjIsVerticalStuck(physicalObject) || flag24) || self.input[0].x != patch_Player.ObjGetXFlipDirection(physicalObject)) && (!patch_Player.ObjIsPushingOther(physicalObject) || self.input[0].IntVec == new IntVector2(0, 0)) && self.simulateHoldJumpButton <= 0)
						{
							flag27 = self.isNPC;
						}
						else
						{
							flag27 = true;
						}
						bool flag28 = flag27;
						// num4 scales every positional push by gravity: 0 in zero gravity, 0.9 at
						// full gravity.
						float num4 = Mathf.Lerp(0f, 0.9f, self.gravity);
						int num5;
						if (!flag28)
						{
							num5 = 0;
						}
						else
						{
							num5 = 1;
						}
						// num6 is the held-jump bonus and applies only while flag28 holds.
						// Example: holdJump 35 gives (35 - 10) / 2.3, about 10.9; holdJump 20
						// gives about 4.3; any value of 10 or less gives 0.
						float num6 = Mathf.Max(Mathf.Min(BellyClass.GetBelly(self).holdJump, 35f) - 10f, 0f) / 2.3f * num5;
						// An NPC has no real input, so its input is forced along the target's
						// stuck vector, and the later input checks in this tick see that press.
						if (self.isNPC)
						{
							bool flag29 = patch_Player.ObjIsVerticalStuck(physicalObject);
							if (flag29)
							{
								self.input[0].y = (int)patch_Player.ObjGetStuckVector(physicalObject).y;
							}
							else
							{
								self.input[0].x = (int)patch_Player.ObjGetStuckVector(physicalObject).x;
							}
						}
						// Exhausted lungs stop every strain and squish gain in this block, but the
						// velocity shaping further down still runs.
						bool flag30 = !self.lungsExhausted && flag28;
						if (flag30)
						{
							patch_Player.ObjGainSquishForce(physicalObject, 2, 2);
						}
						bool flag31 = !self.lungsExhausted && flag28;
						if (flag31)
						{
							patch_Player.ObjGainStuckStrain(physicalObject, 0.5f);
							patch_Player.ObjGainSquishForce(physicalObject, 2, 4);
							bool flag32 = !patch_Player.PipeStatus(self);
							if (flag32)
							{
								bool flag33;
								// The charged hit needs a positive held-jump bonus and the
								// target's beingPushed reading exactly 4, the value ObjPushedOn
								// writes.
								if (num6 > 0f)
								{
									flag33 = (patch_Player.ObjBeingPushed(physicalObject) == 4);
								}
								else
								{
									flag33 = false;
								}
								bool flag34 = flag33;
								if (flag34)
								{
									// num7 is larger the earlier the charge is spent: holdJump 32
									// or more gives 0, and 25 or less gives 1. Example: holdJump
									// 28 gives 4/7, about 0.57. Exhaustion then rises by 10 + 6 =
									// 16, and the target's loosen progress by 0.015 × 0.57, about
									// 0.0086, tripled on a slick target.
									float num7 = Mathf.InverseLerp(32f, 25f, BellyClass.GetBelly(self).holdJump);
									// With holdJump now at 35, any repeat of this hit on the next
									// ticks has num7 of 0 and adds only its fixed amounts.
									BellyClass.GetBelly(self).holdJump = 35f;
									BellyClass.GetBelly(self).corridorExhaustion += 10 + Mathf.RoundToInt(10f * num7);
									patch_Player.ObjGainBoostStrain(physicalObject, 5, 12, 12);
									patch_Player.ObjGainSquishForce(physicalObject, 12, 12);
									float num8 = 0.015f * num7;
									float num9;
									if (!patch_Player.ObjIsSlick(physicalObject))
									{
										num9 = 1f;
									}
									else
									{
										num9 = 3f;
									}
									patch_Player.ObjGainLoosenProg(physicalObject, num8 * num9);
									patch_Player.ObjGainHeat(physicalObject, Mathf.RoundToInt(6f * num7));
									self.AerobicIncrease(1f);
									BellyClass.GetBelly(self).boostStrain += Mathf.RoundToInt(10f * num7);
									BellyClass.GetBelly(self).myHeat += Mathf.RoundToInt(50f * num7);
									self.room.PlaySound(SoundID.Slugcat_Normal_Jump, self.mainBodyChunk.pos, 1.2f * num7, 0.6f);
									self.room.PlaySound(SoundID.Slugcat_Terrain_Impact_Medium, self.mainBodyChunk.pos, 1f, 1f);
									bool flag35 = patch_Player.ObjIsSlick(physicalObject);
									if (flag35)
									{
										patch_Player.MakeSquealch(physicalObject, num7 > 0.5f);
									}
								}
								// While the charge is held, each tick adds a small steady grind:
								// strain, one or two points of exhaustion, and 0.0003 of loosen
								// progress, or 0.0009 on a slick target.
								bool flag36 = num6 > 0f;
								if (flag36)
								{
									BellyClass.GetBelly(self).boostStrain++;
									BellyClass.GetBelly(self).corridorExhaustion++;
									bool flag37 = UnityEngine.Random.value < 0.5f;
									if (flag37)
									{
										BellyClass.GetBelly(self).corridorExhaustion++;
									}
									patch_Player.ObjGainStuckStrain(physicalObject, 0.5f);
									patch_Player.ObjGainBoostStrain(physicalObject, 1, 1, 10);
									patch_Player.ObjGainSquishForce(physicalObject, 1, 5);
									float num10 = 0.0003f;
									float num11;
									if (!patch_Player.ObjIsSlick(physicalObject))
									{
										num11 = 1f;
									}
									else
									{
										num11 = 3f;
									}
									patch_Player.ObjGainLoosenProg(physicalObject, num10 * num11);
									bool flag38;
									if (UnityEngine.Random.value < 0.2f)
									{
										flag38 = (self.graphicsModule != null);
									}
									else
									{
										flag38 = false;
									}
									bool flag39 = flag38;
									if (flag39)
									{
										Vector2 pos = patch_Player.GetHead(self).pos;
										self.room.AddObject(new StrainSpark(pos, new Vector2(self.input[0].x, 0f) + Custom.DegToVec(360f * UnityEngine.Random.value) * 6f * UnityEngine.Random.value, 15f, Color.white));
									}
									// Holding down moves self's head 20% of the way toward the
									// target's rear x on each tick, lining self up on the target.
									bool flag40 = self.input[0].y == -1;
									if (flag40)
									{
										self.bodyChunks[0].pos.x = Mathf.Lerp(self.bodyChunks[0].pos.x, patch_Player.ObjGetBodyChunkPos(physicalObject, "rear").x, 0.2f);
									}
									bool flag41;
									// Pressing sideways while falling adds up to 0.18 of upward
									// velocity per tick at full gravity.
									if (self.input[0].x != 0)
									{
										flag41 = (self.bodyChunks[0].vel.y < 0f);
									}
									else
									{
										flag41 = false;
									}
									bool flag42 = flag41;
									if (flag42)
									{
										self.bodyChunks[0].vel.y += 0.2f * num4;
									}
									bool flag43 = self.graphicsModule != null;
									if (flag43)
									{
										BodyPart head = patch_Player.GetHead(self);
										head.vel += self.input[0].IntVec.ToVector2();
									}
								}
							}
						}
						// A player that is itself being pushed passes part of that strain on to
						// its own target.
						bool flag44 = BellyClass.GetBelly(self).beingPushed > 0;
						if (flag44)
						{
							patch_Player.ObjGainStuckStrain(physicalObject, 0.35f);
						}
						float num12;
						// num12 is boostStrain clamped to 4; the cap of 20 in GetCappedBoostStrain
						// never matters here. num13 adds the held-jump bonus and is subtracted
						// from the rest distances below, so a harder push lets self press in
						// closer.
						if (BellyClass.GetBelly(self).boostStrain <= 4)
						{
							num12 = patch_Player.GetCappedBoostStrain(self);
						}
						else
						{
							num12 = 4f;
						}
						float num13 = num12 + num6;
						// The vertical branch runs when self presses along a y-axis chain, or when
						// the target is vertically stuck and self is pushing or charging;
						// otherwise the horizontal branch may run.
						bool flag45;
						if (!flag26)
						{
							if (patch_Player.ObjIsVerticalStuck(physicalObject))
							{
								flag45 = (flag28 || num6 > 0f);
							}
							else
							{
								flag45 = false;
							}
						}
						else
						{
							flag45 = true;
						}
						bool flag46 = flag45;
						if (flag46)
						{
							string text;
							// For a target stuck downward and not in a pipe, the aim point is its
							// middle; in every other case it is the rear chunk.
							if (patch_Player.ObjGetStuckVector(physicalObject).y != -1f || patch_Player.PipeStatus(physicalObject))
							{
								text = "rear";
							}
							else
							{
								text = "middle";
							}
							bool flag47 = self.input[0].y == -1;
							if (flag47)
							{
								bool flag48 = self.bodyChunks[1].pos.x < patch_Player.ObjGetBodyChunkPos(physicalObject, "middle").x;
								if (flag48)
								{
									BellyClass.GetBelly(self).myFlipValX = 1;
									self.flipDirection = 1;
								}
								else
								{
									BellyClass.GetBelly(self).myFlipValX = -1;
									self.flipDirection = -1;
								}
							}
							bool flag49;
							// If self's head has slipped below the aim point on a downward-stuck
							// target, the head is lifted by 2 and its vertical velocity is
							// cleared.
							if (patch_Player.ObjGetStuckVector(physicalObject).y == -1f)
							{
								flag49 = (self.bodyChunks[0].pos.y < patch_Player.ObjGetBodyChunkPos(physicalObject, text).y);
							}
							else
							{
								flag49 = false;
							}
							bool flag50 = flag49;
							if (flag50)
							{
								self.bodyChunks[0].pos.y += 2f;
								self.bodyChunks[0].vel.y = 0f;
							}
							// num17 is a spring toward a rest distance of 22, or 32 in a y-axis
							// chain, minus num13. Example: a gap of 10, a chain bonus of 10, num13
							// of 4 and myFlipValY of 1 at full gravity give (22 - 10 + 10 - 4) ×
							// 0.9 = 16.2 taken off vertical velocity. A gap past the rest distance
							// clamps to 0, so the spring only ever pushes along myFlipValY.
							float num15 = 22f - Mathf.Abs(patch_Player.ObjGetBodyChunkPos(physicalObject, text).y - self.bodyChunks[0].pos.y);
							int num16;
							if (!flag26)
							{
								num16 = 0;
							}
							else
							{
								num16 = 10;
							}
							float num17 = num15 + num16;
							num17 -= num13;
							num17 = Mathf.Max(num17, 0f);
							num17 *= BellyClass.GetBelly(self).myFlipValY * num4;
							bool flag51;
							// The spring is switched off unless a target was found this tick and
							// pushingOther is still at least 2, which a push in this tick ensures
							// by writing 3.
							if (BellyClass.GetBelly(self).pushingCreature != null)
							{
								flag51 = (BellyClass.GetBelly(self).pushingOther < 2);
							}
							else
							{
								flag51 = true;
							}
							bool flag52 = flag51;
							if (flag52)
							{
								num17 = 0f;
							}
							self.bodyChunks[0].vel.y -= num17;
							// Vertical velocity that points the other way from the pressed
							// direction, down against not down, is cut to a third.
							bool flag53 = self.bodyChunks[0].vel.y < 0f != (self.input[0].y < 0);
							if (flag53)
							{
								self.bodyChunks[0].vel.y /= 3f;
							}
							bool flag54;
							if (self.input[0].y == -1)
							{
								flag54 = (self.EffectiveRoomGravity > 0.5f);
							}
							else
							{
								flag54 = false;
							}
							bool flag55 = flag54;
							// While self presses down in gravity above 0.5, noGrabCounter is held
							// at 2, and crawling is switched to standing.
							if (flag55)
							{
								self.noGrabCounter = 2;
							}
							bool flag56 = self.bodyMode == Player.BodyModeIndex.Crawl;
							if (flag56)
							{
								self.bodyMode = Player.BodyModeIndex.Stand;
							}
						}
						else
						{
							bool flag57;
							if (!flag24)
							{
								if (!patch_Player.ObjIsVerticalStuck(physicalObject))
								{
									flag57 = (flag28 || num6 > 0f);
								}
								else
								{
									flag57 = false;
								}
							}
							else
							{
								flag57 = true;
							}
							bool flag58 = flag57;
							if (flag58)
							{
								// num22 is the horizontal spring. It is a rest distance of 25, or
								// 26 in an x-axis chain, minus num13, less the x gap from self's
								// head to the target's rear, offset by the target's chunk-1 radius
								// on the flip side. Example: num13 4, flag24 set and a gap of 15
								// give 25 - 4 + 1 - 15 = 7; at full gravity with myFlipValX 1 that
								// is 6.3. The value is halved in a pipe, and cut to a fifth when
								// the heights differ by more than 10.
								float num18 = 25f - num13;
								int num19;
								if (!flag24)
								{
									num19 = 0;
								}
								else
								{
									num19 = 1;
								}
								float num20 = num18 + num19 - Mathf.Abs(patch_Player.ObjGetBodyChunkPos(physicalObject, "rear").x - self.bodyChunks[0].pos.x - patch_Player.BonusChunkRad(physicalObject, 1) * BellyClass.GetBelly(self).myFlipValX);
								float num21;
								if (!BellyClass.GetBelly(self).inPipeStatus)
								{
									num21 = 1f;
								}
								else
								{
									num21 = 0.5f;
								}
								float num22 = Mathf.Max(num20 * num21, 0f);
								num22 *= BellyClass.GetBelly(self).myFlipValX * num4;
								bool flag59 = Mathf.Abs(patch_Player.ObjGetBodyChunkPos(physicalObject, "middle").y - self.bodyChunks[0].pos.y) > 10f;
								if (flag59)
								{
									num22 /= 5f;
								}
								bool flag60;
								if (BellyClass.GetBelly(self).pushingCreature != null)
								{
									flag60 = (BellyClass.GetBelly(self).pushingOther < 2);
								}
								else
								{
									flag60 = true;
								}
								bool flag61 = flag60;
								if (flag61)
								{
									num22 = 0f;
								}
								bool flag62;
								// A belly slide, a running slide counter or a simulated held jump
								// into the target is converted here; the slide and its rocket jump
								// are cancelled in every case.
								if (self.slideCounter <= 0 && self.simulateHoldJumpButton <= 0)
								{
									flag62 = (self.animation == Player.AnimationIndex.BellySlide);
								}
								else
								{
									flag62 = true;
								}
								bool flag63 = flag62;
								if (flag63)
								{
									self.slideCounter = 0;
									self.rocketJumpFromBellySlide = false;
									self.simulateHoldJumpButton = 0;
									bool flag64 = self.animation == Player.AnimationIndex.BellySlide;
									if (flag64)
									{
										self.animation = Player.AnimationIndex.None;
									}
									bool flag65;
									// Only a stuck target, not one that is merely wedged, with
									// self's lungs not exhausted, gets the momentum shove with its
									// heavy strain, heat, fwump timers and velocity burst.
									if (!self.lungsExhausted)
									{
										flag65 = patch_Player.ObjIsStuck(physicalObject);
									}
									else
									{
										flag65 = false;
									}
									bool flag66 = flag65;
									if (flag66)
									{
										if (BPOptions.debugLogs.Value)
										{
											Debug.Log("MOMENTUM SHOVE!: ");
										}
										BellyClass.GetBelly(self).corridorExhaustion += 80;
										patch_Player.ObjSetFwumpDelay(physicalObject, 12);
										patch_Player.ObjGainBoostStrain(physicalObject, 5, 15, 22);
										patch_Player.ObjGainSquishForce(physicalObject, 15, 22);
										patch_Player.ObjGainHeat(physicalObject, 100);
										patch_Player.ObjSetFwumpFlag(physicalObject, 6);
										// bonusMomentum is four per pip of chub over the
										// hibernation need plus three per pip past the stomach
										// maximum, floored at 0, plus 40 for Gourmand. Example:
										// chub 2 and 1 pip overstuffed give 11, or 51 for
										// Gourmand.
										float num23 = Mathf.Max(patch_Player.GetChubValue(self) * 4 + patch_Player.GetOverstuffed(self) * 3, 0f);
										int num24;
										if (!(self.SlugCatClass == MoreSlugcats.MoreSlugcatsEnums.SlugcatStatsName.Gourmand))
										{
											num24 = 0;
										}
										else
										{
											num24 = 40;
										}
										patch_Player.bonusMomentum = num23 + num24;
										self.AerobicIncrease(2f);
										// A target under 450 heat gets 250 more heat, wide eyes
										// and spikes at its head; a hotter target gets a smaller
										// burst at its second chunk.
										bool flag67 = patch_Player.ObjGetHeat(physicalObject) < 450;
										if (flag67)
										{
											patch_Player.ObjGainHeat(physicalObject, 250);
											patch_Player.ObjSetWideEyes(physicalObject, 45);
											Vector2 vector = patch_Player.ObjGetHeadPos(physicalObject);
											ExplosionSpikes explosionSpikes = new ExplosionSpikes(self.room, vector, 6, 8f, 6f, 6f, 20f, new Color(1f, 1f, 1f, 0.5f));
											self.room.AddObject(explosionSpikes);
										}
										else
										{
											Vector2 pos3 = physicalObject.bodyChunks[1].pos;
											ExplosionSpikes explosionSpikes2 = new ExplosionSpikes(self.room, pos3, 8, 8f, 6f, 6f, 10f, new Color(1f, 1f, 1f, 0.5f));
											self.room.AddObject(explosionSpikes2);
										}
										BellyClass.GetBelly(self).boostStrain += 15;
										BellyClass.GetBelly(self).myHeat += 75;
										self.room.PlaySound(SoundID.Slugcat_Normal_Jump, self.mainBodyChunk.pos, 1.6f, 0.6f);
										self.room.PlaySound(SoundID.Slugcat_Terrain_Impact_Medium, self.mainBodyChunk.pos, 1.4f, 1f);
										self.jumpChunkCounter = 15;
										bool flag68;
										if (patch_Player.ObjIsSlick(physicalObject))
										{
											flag68 = (UnityEngine.Random.value > 0.5f);
										}
										else
										{
											flag68 = false;
										}
										bool flag69 = flag68;
										if (flag69)
										{
											self.standing = false;
										}
										// The burst adds 4 upward to the head before both chunks
										// are scaled by 1.5, so the lift works out to 6 on top of
										// the scaled speed.
										self.bodyChunks[0].vel.y += 4f;
										self.bodyChunks[0].vel *= 1.5f;
										self.bodyChunks[1].vel *= 1.5f;
										bool flag70 = BellyPlus.splatCatEnabled;
										if (flag70)
										{
											// TrySplat returns at once for a null player, so a
											// target that is not a player gets no splat.
											patch_Player.TrySplat(physicalObject as Player, 0, BellyClass.GetBelly(physicalObject).stuckVector, 0.75f, 2f);
										}
									}
									else
									{
										num13 += 35f;
										// Without a stuck target, the slide only knocks self off
										// its feet, with a smaller boost strain and a softer
										// sound.
										self.standing = false;
										patch_Player.ObjGainBoostStrain(physicalObject, 0, 6, 12);
										self.room.PlaySound(SoundID.Slugcat_Terrain_Impact_Medium, self.mainBodyChunk.pos, 1.1f, 1f);
									}
								}
								// When the target is pulling another, the head's push is scaled by
								// 1.5 and the rear chunk's by 0.5. The rear also gets an extra 1.2
								// in the flip direction outside pipes, and its total is scaled by
								// 1.2. Example: num22 6.3, target not pulling, myFlipValX 1,
								// outside a pipe: the head loses 6.3 of x velocity and the rear
								// (6.3 + 1.2) × 1.2 = 9.0.
								bool flag71 = patch_Player.ObjIsPullingOther(physicalObject);
								self.bodyChunks[0].vel.x -= num22 * ((!flag71) ? 1f : 1.5f);
								float x5;
								if (!flag71)
								{
									x5 = 1f;
								}
								else
								{
									x5 = 0.5f;
								}
								float num25 = num22 + 1.2f * BellyClass.GetBelly(self).myFlipValX * ((!BellyClass.GetBelly(self).inPipeStatus) ? 1f : 0f);
								float num26 = num25 * 1.2f;
								self.bodyChunks[1].vel.x -= num26 * x5;
								// X velocity that points against the pressed direction is divided
								// by 2.5 for both chunks while flag28 holds; otherwise the head is
								// divided by 1 and the rear by 0.8.
								bool flag72 = self.bodyChunks[0].vel.x < 0f != (self.input[0].x < 0);
								if (flag72)
								{
									float y2;
									if (!flag28)
									{
										y2 = 1f;
									}
									else
									{
										y2 = 2.5f;
									}
									self.bodyChunks[0].vel.x /= y2;
								}
								bool flag73 = self.bodyChunks[1].vel.x < 0f != (self.input[0].x < 0);
								if (flag73)
								{
									float y4;
									if (!flag28)
									{
										y4 = 0.8f;
									}
									else
									{
										y4 = 2.5f;
									}
									self.bodyChunks[1].vel.x /= y4;
								}
							}
						}
					}
					bool flag77;
					// Letting go of down after holding it last tick stands self back up.
					if (self.input[0].y != -1)
					{
						flag77 = (self.input[1].y == -1);
					}
					else
					{
						flag77 = false;
					}
					bool flag78 = flag77;
					if (flag78)
					{
						self.standing = true;
					}
				}
				// holdJump charges by 2 per tick while jump is held over two ticks during a push
				// or pull with lungs not exhausted, until it is no longer under 35. Otherwise it
				// drains by 1 and snaps to 0 once under 15. Example: released at 35, it counts
				// down to 15 over 20 ticks and drops to 0 on the next tick.
				bool flag79 = self.input[1].jmp && self.input[0].jmp && !self.lungsExhausted;
				bool flag80;
				if (flag79)
				{
					bool flag81;
					if (BellyClass.GetBelly(self).pushingOther <= 0)
					{
						flag81 = BellyClass.GetBelly(self).pullingOther;
					}
					else
					{
						flag81 = true;
					}
					flag80 = flag81;
				}
				else
				{
					flag80 = false;
				}
				bool flag82 = flag80;
				if (flag82)
				{
					bool flag83 = BellyClass.GetBelly(self).holdJump < 35f;
					if (flag83)
					{
						BellyClass.GetBelly(self).holdJump += 2f;
					}
				}
				else
				{
					bool flag84 = BellyClass.GetBelly(self).holdJump > 1f;
					if (flag84)
					{
						BellyClass.GetBelly(self).holdJump -= 1f;
						bool flag85 = BellyClass.GetBelly(self).holdJump < 15f;
						if (flag85)
						{
							BellyClass.GetBelly(self).holdJump = 0f;
						}
					}
				}
				bool flag86;
				// flag87 means self presses along its own stuck axis, y when vertically stuck and
				// x otherwise; an NPC always counts.
				if ((!patch_Player.IsVerticalStuck(self) || self.input[0].y == 0) && (patch_Player.IsVerticalStuck(self) || self.input[0].x == 0))
				{
					flag86 = self.isNPC;
				}
				else
				{
					flag86 = true;
				}
				bool flag87 = flag86;
				bool flag88;
				// A boost needs a fresh jump press with boostCounter under 10, or an NPC whose
				// counter has run out, plus breath or being submerged. Self must also be stuck and
				// pressing, pushing, pulling or wedged.
				if (((self.input[0].jmp && !self.input[1].jmp && BellyClass.GetBelly(self).boostCounter < 10) || (self.isNPC && BellyClass.GetBelly(self).boostCounter <= 0)) && (!self.lungsExhausted || self.submerged))
				{
					if (!(BellyClass.GetBelly(self).isStuck && flag87) && BellyClass.GetBelly(self).pushingOther <= 0 && !BellyClass.GetBelly(self).pullingOther)
					{
						flag88 = patch_Player.ObjIsWedged(self);
					}
					else
					{
						flag88 = true;
					}
				}
				else
				{
					flag88 = false;
				}
				bool flag89 = flag88;
				if (flag89)
				{
					bool flag90 = patch_Player.ObjIsWedged(self);
					float num27;
					if (flag90)
					{
						patch_Player.ObjGainBoostStrain(self, 0, 4, 8);
					}
					else
					{
						patch_Player.ObjGainBoostStrain(self, 0, 10, 18);
					}
					BellyClass.GetBelly(self).corridorExhaustion += 25;
					// num27 is the strain a boost adds and num28 the base for loosen progress;
					// both start at 18 and are scaled below.
					num27 = 18f;
					float num28 = num27;
					self.AerobicIncrease(0.2f);
					// num29 sizes the spike effect and shrinks as corridorExhaustion rises past
					// 60.
					float num29 = 15f * patch_Player.GetExhaustionMod(self, 60f);
					SlugcatStats slugcatStats = self.slugcatStats;
					string b;
					if (slugcatStats == null)
					{
						b = null;
					}
					else
					{
						SlugcatStats.Name name = slugcatStats.name;
						b = ((name != null) ? name.value : null);
					}
					bool flag91 = b == "Estranged";
					if (flag91)
					{
						num27 = 14f;
					}
					// Each boost sets boostCounter to 15, and it falls by one per tick. A counter
					// between 2 and 9 here therefore means a repeat tap soon after the last boost.
					// That mashing cuts the strain to two thirds and halves boostStrain.
					bool flag92 = BellyClass.GetBelly(self).boostCounter > 1;
					if (flag92)
					{
						num27 /= 3f;
						num27 *= 2f;
						BellyClass.GetBelly(self).boostStrain /= 2;
						self.room.PlaySound(SoundID.Slugcat_Skid_On_Ground_Init, self.mainBodyChunk, false, 1.2f, 1.2f);
						num29 += 15f;
						BellyClass.GetBelly(self).struggleHintCount += 28;
					}
					else
					{
						// Otherwise the wiggles counted since the last boost, up to 10, time the
						// boost as t = wiggleCount / 10. Example: t = 1 gives num27 = 18 × 1.5 =
						// 27 and num28 = 18 × 12 = 216; t = 0.5 gives 19.8 and 126. More than 2
						// wiggles also doubles corridorExhaustion, and the count is then reset.
						bool flag93 = BellyClass.GetBelly(self).wiggleCount > 0f;
						if (flag93)
						{
							float num30 = BellyClass.GetBelly(self).wiggleCount / 10f;
							num29 += 10f + 5f * (1f - num30);
							num27 *= 0.7f + 0.8f * num30;
							num28 *= 2f + 10f * num30;
							patch_Player.ObjGainBoostStrain(self, 0, Mathf.CeilToInt(10f * num30), 20);
							self.room.PlaySound(SoundID.Slugcat_Rocket_Jump, self.mainBodyChunk.pos, 0.2f + 0.6f * num30, 0.7f + 0.4f * num30);
							if (BPOptions.debugLogs.Value)
							{
								Debug.Log("---SUPER SHOMVE " + 0.ToString() + " TIMING " + num30.ToString() + " DECAY " + 0.ToString());
							}
							BellyClass.GetBelly(self).boostBeef = Mathf.CeilToInt(5f + num30 * 20f);
							BellyClass.GetBelly(self).boostCounter += Mathf.CeilToInt(1.5f * num30);
							bool flag94 = BellyClass.GetBelly(self).wiggleCount > 2f;
							if (flag94)
							{
								BellyClass.GetBelly(self).corridorExhaustion *= 2;
							}
							BellyClass.GetBelly(self).wiggleCount = 0f;
						}
						else
						{
							BellyClass.GetBelly(self).boostBeef = 0;
						}
					}
					bool flag95 = self.graphicsModule != null;
					if (flag95)
					{
						Vector2 pos4 = patch_Player.GetHead(self).pos;
						self.room.AddObject(new ExplosionSpikes(self.room, pos4, 8, 8f, 5f, 5f, num29, new Color(1f, 1f, 1f, 0.5f)));
						self.room.PlaySound(SoundID.Slugcat_Normal_Jump, self.mainBodyChunk.pos, patch_Player.GetExhaustionMod(self, 60f), 0.6f);
					}
					// boostCounter restarts at 15 after every boost, which sets the window for the
					// mashing check above.
					BellyClass.GetBelly(self).boostCounter = 15;
					// A stuck self takes num27 as strain, times 0.6 when other players are alive.
					// It gains num28 / 2000 of loosen progress alone, or num28 / 3000 with
					// company, tripled when slick. Example: a full-wiggle 216 gives 0.108, so
					// about ten such boosts free a lone player.
					if (BellyClass.GetBelly(self).isStuck)
					{
						float num32;
						if (patch_Player.GetLivingPlayers(self) <= 1)
						{
							num32 = 1f;
						}
						else
						{
							num32 = 0.6f;
						}
						BellyClass.GetBelly(self).stuckStrain += num27 * num32;
						float num33;
						if (patch_Player.GetLivingPlayers(self) <= 1)
						{
							num33 = 2000f;
						}
						else
						{
							num33 = 3000f;
						}
						float num36;
						if (!patch_Player.ObjIsSlick(self))
						{
							num36 = 1f;
						}
						else
						{
							num36 = 3f;
						}
						patch_Player.ObjGainLoosenProg(self, num28 * num36 / num33);
						// The wiggle direction across the stuck axis flips after each boost, so
						// the next wiggle has to go the other way.
						if (BellyClass.GetBelly(self).verticalStuck)
						{
							BellyClass.GetBelly(self).myFlipValX *= -1;
						}
						else
						{
							BellyClass.GetBelly(self).myFlipValY *= -1;
						}
						SlugcatStats slugcatStats2 = self.slugcatStats;
						string b2;
						if (slugcatStats2 == null)
						{
							b2 = null;
						}
						else
						{
							SlugcatStats.Name name = slugcatStats2.name;
							b2 = ((name != null) ? name.value : null);
						}
						bool flag96;
						if (b2 == "NoirCatto")
						{
							flag96 = (UnityEngine.Random.value < 0.2f);
						}
						else
						{
							flag96 = false;
						}
						bool flag97 = flag96;
						if (flag97)
						{
							patch_Player.DoNoirSounds(self, false);
						}
					}
					// When pushing, chub adds to the strain, and a player target far from its
					// sweet spot takes more. Example: a target at loosen progress 0.25 multiplies
					// num27 by 1.75 and num28 by 2.5. An untamed lizard instead doubles num27 and
					// triples num28.
					bool flag98 = BellyClass.GetBelly(self).pushingOther > 0;
					if (flag98)
					{
						num27 += Math.Max(patch_Player.GetChubValue(self), 0);
						bool flag99 = physicalObject is Player;
						if (flag99)
						{
							num27 *= 1f + (1f - patch_Player.GetSweetSpotPerc(physicalObject as Player));
							num28 *= 1f + 2f * (1f - patch_Player.GetSweetSpotPerc(physicalObject as Player));
							bool flag100 = BellyPlus.splatCatEnabled;
							if (flag100)
							{
								patch_Player.TrySplat(physicalObject as Player, 0, BellyClass.GetBelly(physicalObject).stuckVector, 0.25f, 1f);
							}
							SlugcatStats slugcatStats3 = self.slugcatStats;
							string b3;
							if (slugcatStats3 == null)
							{
								b3 = null;
							}
							else
							{
								SlugcatStats.Name name2 = slugcatStats3.name;
								b3 = ((name2 != null) ? name2.value : null);
							}
							bool flag101;
							bool flag102 = b3 == "NoirCatto";
							if (flag102)
							{
								SlugcatStats slugcatStats4 = (physicalObject as Player).slugcatStats;
								string b4;
								if (slugcatStats4 == null)
								{
									b4 = null;
								}
								else
								{
									SlugcatStats.Name name3 = slugcatStats4.name;
									b4 = ((name3 != null) ? name3.value : null);
								}
								flag101 = (b4 == "Friend" && UnityEngine.Random.value < 0.1f);
							}
							else
							{
								flag101 = false;
							}
							bool flag103 = flag101;
							if (flag103)
							{
								patch_PlayerGraphics.SolaceUpdate(self);
							}
						}
						else
						{
							bool flag104 = physicalObject is Lizard;
							if (flag104)
							{
								bool flag105 = !patch_Lizard.IsTamed(physicalObject as Lizard);
								if (flag105)
								{
									num27 *= 2f;
									num28 *= 3f;
								}
							}
						}
						bool flag106;
						if (physicalObject != null)
						{
							flag106 = (self.input[0].x != 0 || self.input[0].y != 0);
						}
						else
						{
							flag106 = false;
						}
						bool flag108 = flag106;
						// The target gets the boost only while self presses a direction: half of
						// num27 as strain, and num28 / 6000 as loosen progress, tripled if slick.
						// A slick self lathers a stuck or wedged target that is not yet slick.
						if (flag108)
						{
							patch_Player.ObjGainStuckStrain(physicalObject, num27 / 2f);
							float num37 = num28 / 6000f;
							float num38;
							if (!patch_Player.ObjIsSlick(physicalObject))
							{
								num38 = 1f;
							}
							else
							{
								num38 = 3f;
							}
							patch_Player.ObjGainLoosenProg(physicalObject, num37 * num38);
							patch_Player.ObjGainBoostStrain(physicalObject, 0, 8, 14);
							patch_Player.ObjGainSquishForce(physicalObject, 9, 15);
							bool flag109 = patch_Player.ObjIsSlick(physicalObject);
							if (flag109)
							{
								patch_Player.MakeSquealch(physicalObject, BPOptions.blushEnabled.Value);
								patch_Player.ObjGainHeat(self, 20);
							}
							bool flag110;
							if (patch_Player.IsStuckOrWedged(physicalObject))
							{
								flag110 = patch_Player.CheckApplyLather(self, physicalObject);
							}
							else
							{
								flag110 = false;
							}
							bool flag111 = flag110;
							if (flag111)
							{
								patch_Player.ObjApplySlickness(physicalObject);
							}
						}
					}
					else
					{
						// When pulling, the first grasped creature gets half the strain, handed on
						// down any pulling chain, and num28 / 4000 as loosen progress.
						bool flag112 = BellyClass.GetBelly(self).pullingOther;
						if (flag112)
						{
							Creature graspedCreature = patch_Player.GetGraspedCreature(self);
							bool flag113 = graspedCreature != null;
							if (flag113)
							{
								num27 += Math.Max(patch_Player.GetChubValue(self), 0);
								bool flag114 = graspedCreature is Player;
								if (flag114)
								{
									num27 *= 1f + (1f - patch_Player.GetSweetSpotPerc(graspedCreature as Player));
									num28 *= 1f + 2f * (1f - patch_Player.GetSweetSpotPerc(graspedCreature as Player));
								}
								patch_Player.PassDownBenifits(graspedCreature, num27 / 2f, 10, 14);
								float num39 = num28 / 4000f;
								float num40;
								if (!patch_Player.ObjIsSlick(graspedCreature))
								{
									num40 = 1f;
								}
								else
								{
									num40 = 3f;
								}
								patch_Player.ObjGainLoosenProg(graspedCreature, num39 * num40);
							}
						}
					}
					// A wedged self loosens far more slowly, by num27 over 7000 alone or over
					// 10000 with company. Its step sound grows louder and higher with wedgeStrain.
					bool flag115 = patch_Player.ObjIsWedged(self);
					if (flag115)
					{
						float num41;
						if (patch_Player.GetLivingPlayers(self) <= 1)
						{
							num41 = 7000f;
						}
						else
						{
							num41 = 10000f;
						}
						float num44;
						if (!patch_Player.ObjIsSlick(self))
						{
							num44 = 1f;
						}
						else
						{
							num44 = 3f;
						}
						patch_Player.ObjGainLoosenProg(self, num27 * num44 / num41);
						self.room.PlaySound(SoundID.Slugcat_In_Corridor_Step, self.mainBodyChunk, false, 0.6f + BellyClass.GetBelly(self).wedgeStrain * 2f, 0.6f + BellyClass.GetBelly(self).wedgeStrain / 2f);
						bool flag116 = patch_Player.ObjIsSlick(self);
						if (flag116)
						{
							self.room.PlaySound(SoundID.Swollen_Water_Nut_Terrain_Impact, self.mainBodyChunk, false, 1f, 1f);
						}
					}
					// Three sparks leave the head in the facing direction, twice as fast sideways
					// when stuck.
					bool flag117 = self.graphicsModule != null;
					if (flag117)
					{
						for (int i = 0; i < 3; i++)
						{
							Vector2 pos5 = patch_Player.GetHead(self).pos;
							float num45;
							if (!BellyClass.GetBelly(self).isStuck)
							{
								num45 = 2f;
							}
							else
							{
								num45 = 4f;
							}
							self.room.AddObject(new StrainSpark(pos5, new Vector2(self.flipDirection * num45, Mathf.Lerp(-2f, 6f, UnityEngine.Random.value)), 20f, Color.white));
						}
					}
				}
			}
		}
	}
}
