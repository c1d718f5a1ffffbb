/*
 * Runs after each VRRig's Awake and attaches a NameTagSpawner to that rig's object, handing it the
 * rig so the tag can be built once the rig is ready.
 */
using HarmonyLib;

using DevNameTag.Scripts;

namespace DevNameTag.Patches
{
    [HarmonyPatch(typeof(VRRig))]
    [HarmonyPatch("Awake", MethodType.Normal)]
    internal class VRRigPatch
    {
        internal static void Postfix(VRRig __instance)
        {
            // Add the nametag spawner to this player object
            if (__instance.GetComponent<NameTagSpawner>() == null)
            {
                __instance.gameObject.AddComponent<NameTagSpawner>().vrrig = __instance;
            }
        }
    }
}
