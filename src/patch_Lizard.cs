namespace RotundWorld
{
    public class patch_Lizard
    {
        // A lizard is tamed once its AI has a friend
        public static bool IsTamed(Lizard self)
        {
            return self.AI.friendTracker.friend != null;
        }
    }
}
