// Stand-in for the BepInEx mod loader: the plug-in base class and its attribute.
using System;

namespace BepInEx
{
    public abstract class BaseUnityPlugin
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
            this.Name = Name;
            this.Version = Version;
        }

        public string GUID { get; }
        public string Name { get; }
        public string Version { get; }
    }
}
