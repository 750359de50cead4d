// Adds to the real Lib.Harmony the UnpatchSelf that the loader's Harmony has; it hands on to UnpatchAll.
namespace HarmonyLib
{
    public static class HarmonyExtensions
    {
        public static void UnpatchSelf(this Harmony harmony) => harmony.UnpatchAll(harmony.Id);
    }
}
