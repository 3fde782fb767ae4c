// Stand-in for the one HarmonyX member the plug-in calls that Lib.Harmony lacks. HarmonyX ships
// with the mod loader and isn't served here; the real Lib.Harmony does the work.
namespace HarmonyLib
{
    public static class HarmonyXExtensions
    {
        /// <summary>
        /// Removes every patch made under this instance's id, and no other.
        /// </summary>
        public static void UnpatchSelf(this Harmony harmony) => harmony.UnpatchAll(harmony.Id);
    }
}
