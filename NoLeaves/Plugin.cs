using System;

using BepInEx;
using UnityEngine;

namespace NoLeaves
{
    [BepInPlugin("No.Leaves", "NoLeaves", "4.3.0")]
    public class Plugin : BaseUnityPlugin
    {
        public static bool noleaves;
        
        /// <summary>
        /// Runs every frame, so leaves get hidden again in each newly loaded scene.
        /// </summary>
        private void Update()
        {
            GameObject gameObject = GameObject.Find("Environment Objects/LocalObjects_Prefab/Forest");
            if (gameObject == null)
            {
                return;
            }
            // Only direct children of Forest are checked.
            foreach (Transform obj in gameObject.transform)
            {
                if (((UnityEngine.Object)obj).name == "leaves_green (combined by EdMeshCombinerSceneProcessor)")
                {
                    ((UnityEngine.Component)obj).gameObject.SetActive(false);
                }
            }
        }
    }
}
