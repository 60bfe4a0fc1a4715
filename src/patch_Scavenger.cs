/*
 * Passes Scavenger with 0 and -1 to patch_Player.FindInRange and returns the result.
 */
namespace RotundWorld
{
    public class patch_Scavenger
    {
        public static Scavenger FindScavInRange(Player self)
        {
            return patch_Player.FindInRange<Scavenger>(self, 0, -1);
        }
    }
}
