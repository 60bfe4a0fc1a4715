/*
 * Keeps one record of mod state for each creature, made the first time GetBelly is asked for it.
 * Every later call with the same creature returns that same record, so a value one hook sets on a
 * tick is read by the other hooks on later ticks.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace RotundWorld
{
    public static class BellyClass
    {
        // Everything the mod tracks about one creature
        public class Belly
        {
            public Creature pushingCreature;
            public int pushingOther;
            public int tailPushedAngle;
            public int corridorExhaustion;
            public int boostStrain;
            public int myHeat;
            public int beingPushed;
            public int boostCounter;
            public int boostBeef;
            public int struggleHintCount;
            public int myFlipValX = 1;
            public int myFlipValY = 1;
            public float holdJump;
            public float tileTightnessMod;
            public float wiggleCount;
            public float stuckStrain;
            public float wedgeStrain;
            public bool inPipeStatus;
            public bool pullingOther;
            public bool isStuck;
            public bool verticalStuck;
            public Vector2 stuckVector;
            public patch_Player.FoodOnBack foodOnBack;

            public float loosenProg;
            public int squishForce;
            public int wideEyes;
            public int fwumpDelay;
            public int fwumpFlag;
            public bool slicked;
        }

        /// <summary>
        /// The table is keyed weakly by reference. An entry does not keep its creature alive and is
        /// dropped when the creature is collected.
        /// </summary>
        private static readonly ConditionalWeakTable<Creature, Belly> bellies = new ConditionalWeakTable<Creature, Belly>();

        public static Belly GetBelly(Creature creature)
        {
            // The factory runs only on the first call for a creature. Only players get a
            // FoodOnBack, so foodOnBack is null for every other creature.
            return bellies.GetValue(creature, c => new Belly { foodOnBack = c is Player player ? new patch_Player.FoodOnBack(player) : null });
        }
    }
}
