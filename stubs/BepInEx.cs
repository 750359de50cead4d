// Stand-in for the BepInEx mod loader.
using System.Reflection;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin(string GUID, string Name, string Version) : Attribute
    {
        public string GUID = GUID, Name = Name, Version = Version;
    }

    public class PluginInfo { public BepInPlugin Metadata; }

    public class BaseUnityPlugin : MonoBehaviour
    {
        public PluginInfo Info => new() { Metadata = GetType().GetCustomAttribute<BepInPlugin>() };
        protected ManualLogSource Logger => new();
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        /// <summary>
        /// Prints the bare message, without the level and source prefix that BepInEx adds.
        /// </summary>
        public void LogInfo(object data) => Console.WriteLine(data);
    }
}
