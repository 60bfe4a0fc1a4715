namespace RotundWorld
{
    public class BPOptions : OptionInterface
    {
        public static Configurable<bool> debugLogs;
        public static Configurable<bool> blushEnabled;
        public static Configurable<bool> hudHints;
        public static Configurable<bool> visualsOnly;

        public BPOptions()
        {
            debugLogs = config.Bind("debugLogs", false);
            blushEnabled = config.Bind("blushEnabled", false);
            hudHints = config.Bind("hudHints", true);
            visualsOnly = config.Bind("visualsOnly", false);
        }

        // Only the looks of the mod, none of its pushing, carrying or food storing
        public static bool VisualsOnly()
        {
            return visualsOnly.Value;
        }
    }
}
