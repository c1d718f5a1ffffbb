/*
 * Keeps one Harmony instance keyed by the plugin GUID and applies or removes every patch in this
 * assembly, with IsPatched stopping either step from running twice in a row.
 */
using System.Reflection;
using HarmonyLib;

namespace DevNameTag.HarmonyPatches
{
    public class HarmonyPatches
    {
        private static Harmony instance;

        public const string InstanceId = PluginInfo.GUID;

        public static bool IsPatched { get; private set; }

        internal static void ApplyHarmonyPatches()
        {
            if (!IsPatched)
            {
                if (instance == null)
                {
                    instance = new Harmony(InstanceId);
                }

                // PatchAll finds the HarmonyPatch classes in this assembly, such as the VRRig
                // Awake postfix.
                instance.PatchAll(Assembly.GetExecutingAssembly());

                IsPatched = true;
            }
        }

        internal static void RemoveHarmonyPatches()
        {
            if (instance != null && IsPatched)
            {
                // Only this instance's patches are removed, and the instance is kept so a later
                // apply reuses it.
                instance.UnpatchSelf();
                IsPatched = false;
            }
        }
    }
}
