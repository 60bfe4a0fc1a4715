/*
 * Passes LanternMouse with 0 and -1 to patch_Player.FindInRange and returns the result.
 */
namespace RotundWorld
{
    public class patch_LanternMouse
    {
        public static LanternMouse FindMouseInRange(Player self)
        {
            return patch_Player.FindInRange<LanternMouse>(self, 0, -1);
        }
    }
}
