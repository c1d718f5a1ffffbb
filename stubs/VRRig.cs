// Stand-in for the game's player rig: what the name tag reads, and the Awake that it patches.
using UnityEngine;
using UnityEngine.UI;

public class VRRig : MonoBehaviour
{
    public bool isOfflineVRRig;
    public Text playerText;
    public GameObject headMesh;
    public Material[] materialsToChangeTo;
    public int setMatIndex;

    private void Awake()
    {
    }
}
