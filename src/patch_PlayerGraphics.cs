/*
 * Calls patch_Player.ObjSetWideEyes for the player with the value 40.
 */
namespace RotundWorld
{
    public class patch_PlayerGraphics
    {
        public static void SolaceUpdate(Player self)
        {
            patch_Player.ObjSetWideEyes(self, 40);
        }
    }
}
