// Adds the loader's UnpatchSelf to the real Lib.Harmony, handing on to UnpatchAll.
namespace HarmonyLib;

public static class HarmonyExtensions
{
    public static void UnpatchSelf(this Harmony harmony) => harmony.UnpatchAll(harmony.Id);
}
