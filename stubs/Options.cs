// Stand-in for the game's options menu: OptionInterface, Configurable<T> and MachineConnector.
using System.Collections.Generic;

public class OptionInterface
{
    public ConfigHolder config = new ConfigHolder();

    public class ConfigHolder
    {
        public Configurable<T> Bind<T>(string key, T defaultValue)
        {
            // Nothing is loaded from or saved to a file here, unlike the game.
            return new Configurable<T>(key, defaultValue);
        }
    }
}

public class Configurable<T>
{
    public Configurable(string key, T defaultValue)
    {
        this.key = key;
        Value = defaultValue;
    }

    public string key;
    public T Value { get; set; }
}

public static class MachineConnector
{
    public static readonly Dictionary<string, OptionInterface> registered = new Dictionary<string, OptionInterface>();

    public static bool SetRegisteredOI(string modID, OptionInterface oi)
    {
        registered[modID] = oi;
        return true;
    }
}
