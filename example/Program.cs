// Plays the host's part: loads both plugins, builds a small scene and runs frames in and out of a room.
using System;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

using Photon.Pun;

using DevNameTag.Scripts;

Host.Load();
new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 1.5f, -5);
GameObject forest = Host.Child("Forest", Host.Child("LocalObjects_Prefab", new GameObject("Environment Objects")));
Host.Child("leaves_green (combined by EdMeshCombinerSceneProcessor)", forest);
Host.Child("trunks", forest);
Host.Rig("Local", true, 7, new Vector3(0, 1, 0));
VRRig remote = Host.Rig("Remote", false, 11, new Vector3(2, 1, 0));

Frame("Outside a room");
PhotonNetwork.InRoom = true;
Frame("Inside a room");
UnityEngine.Object.Destroy(remote.gameObject);
Frame("Remote rig destroyed");
PhotonNetwork.InRoom = false;
Frame("Left the room");

void Frame(string title)
{
    MonoBehaviour.RunFrame();
    Console.WriteLine(title);

    foreach (NameTagComponent tag in UnityEngine.Object.FindObjectsOfType<NameTagComponent>())
        Console.WriteLine($"  tag {tag.nametagText.text}: text {tag.nametagText.color}, image {tag.nametagImage.color}, at {tag.transform.position}");

    Console.WriteLine($"  offline tag shown: {DevNameTag.Plugin.Instance.offlineNametag.gameObject.activeSelf}");

    foreach (Transform child in forest.transform)
        Console.WriteLine($"  {child.name} active: {child.gameObject.activeSelf}");
}

/// <summary>
/// What the loader and the game do, shared with the tests.
/// </summary>
public static class Host
{
    public static void Load()
    {
        GameObject loader = new GameObject("BepInEx_Manager");
        loader.AddComponent<DevNameTag.Plugin>();
        loader.AddComponent<NoLeaves.Plugin>();
    }

    public static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    public static VRRig Rig(string name, bool offline, int matIndex, Vector3 head)
    {
        // AddComponent sends Awake at once, so VRRig's Awake and anything attached to it run
        // before any field below is set.
        VRRig rig = new GameObject(name).AddComponent<VRRig>();
        rig.isOfflineVRRig = offline;
        rig.setMatIndex = matIndex;
        // Material i gets colour (i/11, 0.5, 1 - i/11): index 0 is (0, 0.5, 1), index 7 is about
        // (0.636, 0.5, 0.364) and index 11 is (1, 0.5, 0), so setMatIndex must stay within 0 to
        // 11.
        rig.materialsToChangeTo = Enumerable.Range(0, 12).Select(i => new Material { mainTexture = new Texture() }).ToArray();

        for (int i = 0; i < 12; i++)
            rig.materialsToChangeTo[i].SetColor("_Color", new Color(i / 11f, 0.5f, 1 - i / 11f));

        rig.playerText = new GameObject("Name").AddComponent<Text>();
        rig.playerText.text = name;
        rig.headMesh = Child("Head", rig.gameObject);
        rig.headMesh.transform.position = head;
        return rig;
    }
}
