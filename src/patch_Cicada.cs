/*
 * Passes Cicada with 0 and -1 to patch_Player.FindInRange and returns the result.
 */
namespace RotundWorld
{
    public class patch_Cicada
    {
        public static Cicada FindCicadaInRange(Player self)
        {
            return patch_Player.FindInRange<Cicada>(self, 0, -1);
        }
    }
}
