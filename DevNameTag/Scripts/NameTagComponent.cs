/*
 * Drives one floating nametag. It finds its text and image children once. Each frame it turns
 * toward a camera, registers itself with the plugin if it belongs to the local rig, and copies the
 * rig's material texture, colour and player name onto the tag above the rig's head.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using WebSocketSharp;

namespace DevNameTag.Scripts
{
    public class NameTagComponent : MonoBehaviour
    {
        /// <summary>
        /// These are material indices whose own colour is used for the text. Index 7 borrows from
        /// 4, 11 borrows from 8, and any other index falls back to 0.
        /// </summary>
        public List<int> colourSlots = new List<int>
        {
            0,
            4,
            5,
            6,
            8,
            9,
            10
        };

        public Transform camera;
        public VRRig vrrig;

        public Text nametagText;
        public RawImage nametagImage;

        internal void Start()
        {
            nametagText = gameObject.transform.GetComponentInChildren<Text>();
            nametagImage = gameObject.transform.GetComponentInChildren<RawImage>();

            // The last camera that FindObjectsOfType returns becomes the target the tag faces.
            camera = FindObjectsOfType<Camera>()[FindObjectsOfType<Camera>().Length - 1].transform;
        }

        internal void LateUpdate()
        {
            // No VRRig? Destroy this instance
            if (vrrig == null && camera != null)
            {
                Destroy(gameObject);
                return;
            }

            // The first local rig's tag becomes the plugin's offline tag, which Plugin.LateUpdate
            // shows outside a room. A tag for a remote rig hides that offline tag.
            if (vrrig.isOfflineVRRig && Plugin.Instance.offlineNametag == null)
                Plugin.Instance.offlineNametag = this;

            else if (!vrrig.isOfflineVRRig && Plugin.Instance.offlineNametag != null)
                Plugin.Instance.offlineNametag.gameObject.SetActive(false);

            if (camera != null)
                gameObject.transform.LookAt(camera);

            // Update nametags, nametag colors, and nametag text
            if (vrrig != null)
            {
                // The image takes its texture and colour from the rig's currently selected
                // material.
                nametagImage.texture = vrrig.materialsToChangeTo[vrrig.setMatIndex].mainTexture;

                // Show "null" when the name is empty or only spaces
                if (vrrig.playerText.text.Replace(" ", "").IsNullOrEmpty())
                    nametagText.text = "null";
                else
                    nametagText.text = vrrig.playerText.text;

                // Updating colors
                nametagImage.color = vrrig.materialsToChangeTo[vrrig.setMatIndex].GetColor("_Color");

                // For example, setMatIndex 7 is not in colourSlots, so the text takes material 4's
                // colour while the image keeps material 7's.
                if (colourSlots.Contains(vrrig.setMatIndex))
                    nametagText.color = vrrig.materialsToChangeTo[vrrig.setMatIndex].GetColor("_Color");

                else if (vrrig.setMatIndex is 7)
                    nametagText.color = vrrig.materialsToChangeTo[4].GetColor("_Color");

                else if (vrrig.setMatIndex is 11)
                    nametagText.color = vrrig.materialsToChangeTo[8].GetColor("_Color");

                else
                    nametagText.color = vrrig.materialsToChangeTo[0].GetColor("_Color");
                
                // Update position
                gameObject.transform.position = vrrig.headMesh.transform.position + new Vector3(0, 0.3f, 0);
            }
        }
    }
}
