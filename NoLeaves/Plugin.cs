/*
 * Each frame, hides the combined green-leaves meshes directly under the scene's forest object.
 */
using System;

using BepInEx;
using UnityEngine;

namespace NoLeaves
{
    [BepInPlugin("No.Leaves", "NoLeaves", "4.3.0")]
    public class Plugin : BaseUnityPlugin
    {
        public static bool noleaves;
        
        private void Update()
        {
            GameObject forest = GameObject.Find("Environment Objects/LocalObjects_Prefab/Forest");
            // Find yields null when the path is missing or inactive, so nothing happens until it
            // appears.
            if (forest == null)
            {
                return;
            }
            // Only direct children are checked, and repeating this each frame re-hides leaves
            // reactivated elsewhere.
            foreach (Transform child in forest.transform)
            {
                if (child.name == "leaves_green (combined by EdMeshCombinerSceneProcessor)")
                {
                    child.gameObject.SetActive(false);
                }
            }
        }
    }
}
