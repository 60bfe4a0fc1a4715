/*
 * Entry point of the plug-in. When enabled, it notes whether a splatcat mod is active, registers
 * the options menu and hooks four game methods so the mod's logic runs on each update.
 */
using System.Linq;
using BepInEx;

namespace RotundWorld
{
    [BepInPlugin(MOD_ID, "BellyPlus", "1.0.0")]
    public class BellyPlus : BaseUnityPlugin
    {
        public const string MOD_ID = "RotundWorld.BellyPlus";

        public static bool splatCatEnabled = false;
        public static bool backFoodHint1 = false;
        public static bool backFoodHint2 = false;

        // Called by the loader when the plug-in starts
        public void OnEnable()
        {
            // This is read once at enable time, so a mod added to the list afterwards is not seen.
            splatCatEnabled = ModManager.ActiveMods.Any(mod => mod.id == "splatcat");
            // Building BPOptions is what fills its static Configurables, so any option read before
            // this call finds them null.
            MachineConnector.SetRegisteredOI(MOD_ID, new BPOptions());

            On.Player.Update += patch_Player.BPPlayer_Update;
            On.Creature.Update += patch_Player.BPCreature_Update;
            On.Player.UpdateAnimation += patch_Player.BPUpdateAnimation;
            On.Player.GraphicsModuleUpdated += patch_Player.Player_GraphicsModuleUpdated;
        }
    }
}
