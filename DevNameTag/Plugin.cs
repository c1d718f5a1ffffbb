/*
 * Loads the nametag prefab from an embedded asset bundle at startup and applies the Harmony
 * patches. Outside a room it shows the local player's tag each frame and empties the list of
 * online tags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using UnityEngine;

using BepInEx;

using Photon.Pun;

using DevNameTag.Patches;
using DevNameTag.Scripts;
using DevNameTag.HarmonyPatches;

namespace DevNameTag
{
    [BepInPlugin(PluginInfo.GUID, PluginInfo.Name, PluginInfo.Version)]
    public class Plugin : BaseUnityPlugin
    {
        public static Plugin Instance { get; private set; }

        /// <summary>
        /// This is the template that NameTagSpawner clones for each rig.
        /// </summary>
        public GameObject nametagObject;
        public List<NameTagComponent> onlineNametags = new List<NameTagComponent>();
        /// <summary>
        /// NameTagComponent fills this in from the first local rig in its LateUpdate.
        /// </summary>
        public NameTagComponent offlineNametag;

        internal void Awake()
        {
            Instance = this;

            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("DevNameTag.Resources.nametag");
            AssetBundle assetBundle = AssetBundle.LoadFromStream(stream);
            nametagObject = assetBundle.LoadAsset<GameObject>("GorillaNametag");

            HarmonyPatches.HarmonyPatches.ApplyHarmonyPatches();
        }

        internal void LateUpdate()
        {
            // Outside a room, show the local name tag and forget the online ones
            if (!PhotonNetwork.InRoom && offlineNametag != null)
            {
                // Here enabled is this plugin's own component flag, so disabling the plugin hides
                // the offline tag.
                offlineNametag.gameObject.SetActive(enabled);

                if (onlineNametags.Count is not 0)
                    onlineNametags.Clear();
            }
        }
    }
}
