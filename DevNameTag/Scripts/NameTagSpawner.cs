/*
 * Checks on each physics tick until its rig has player text and a head mesh. It then spawns a
 * nametag from the plugin's prefab, links it to the rig, and records the tag if the rig is remote.
 * Finally it removes itself.
 */
using UnityEngine;
using Photon.Pun;


namespace DevNameTag.Scripts
{
    public class NameTagSpawner : MonoBehaviour
    {
        public VRRig vrrig;
        public GameObject nametagObject;

        internal void FixedUpdate()
        {
            if (vrrig.playerText != null && vrrig.headMesh != null)
                if (nametagObject == null)
                {
                    nametagObject = Instantiate(Plugin.Instance.nametagObject);
                    nametagObject.AddComponent<NameTagComponent>().vrrig = vrrig;

                    if (!vrrig.isOfflineVRRig)
                        Plugin.Instance.onlineNametags.Add(nametagObject.GetComponent<NameTagComponent>());

                    Destroy(this);
                }
        }
    }
}
