// Stand-in for Harmony.UnpatchSelf of HarmonyX, the loader's fork of Harmony: hands on to Lib.Harmony.
namespace HarmonyLib
{
    public static class HarmonyX
    {
        public static void UnpatchSelf(this Harmony harmony)
        {
            harmony.UnpatchAll(harmony.Id);
        }
    }
}
