/*
 * Loads as a BepInEx plugin that keeps its own game object alive and out of view, attaches an
 * OiiaCatTrap component to it, and applies every Harmony patch in its assembly under the plugin
 * GUID.
 */
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using System;
using UnityEngine;
using OiiaCatWithNaughtyFeatures;

namespace Oiia_Cat_Valuable_with_Oiia_Features
{
    [BepInPlugin("VelteRix.Oiia_Cat_Valuable_with_Oiia_Features", "Oiia_Cat_Valuable_with_Oiia_Features", "1.0")]
    public class Oiia_Cat_Valuable_with_Oiia_Features : BaseUnityPlugin
    {
        internal static Oiia_Cat_Valuable_with_Oiia_Features Instance { get; private set; } = null!;
        /// <summary>
        /// Hides the inherited instance Logger so static code can log through the singleton that
        /// Awake sets.
        /// </summary>
        internal new static ManualLogSource Logger => Instance._logger;
        private ManualLogSource _logger => base.Logger;
        internal Harmony? Harmony { get; private set; }
        internal OiiaCatTrap OiiaCatTrapInstance { get; private set; }
        private void Awake()
        {
            Instance = this;

            
            // Unparenting plus HideAndDontSave keep this object out of the scene hierarchy and out
            // of scene saves.
            gameObject.transform.parent = null;
            gameObject.hideFlags = HideFlags.HideAndDontSave;

            // Create and save OiiaCatTrap instance persistently
            OiiaCatTrapInstance = gameObject.AddComponent<OiiaCatTrap>();

            


            // Apply your Harmony patches
            Patch();

            Logger.LogInfo($"{Info.Metadata.GUID} v{Info.Metadata.Version} has loaded!");
        }
       


        internal void Patch()
        {
            // Creates the Harmony instance only on the first call and reuses it after that.
            Harmony ??= new Harmony(Info.Metadata.GUID);
            Harmony.PatchAll();
        }

        internal void Unpatch()
        {
            // Does nothing if Patch never ran.
            Harmony?.UnpatchSelf();
        }

        private void Update()
        {
        }
    }
}
