using System.Linq;

using HarmonyLib;
using Xunit;

using UnityEngine;

using Photon.Pun;

using DevNameTag;
using DevNameTag.HarmonyPatches;
using DevNameTag.Scripts;

/// <summary>
/// The stand-in engine's scene is static: each test clears it, and the tests run in sequence.
/// </summary>
public class JobTests
{
    public JobTests()
    {
        // The array is taken before anything is destroyed, so objects already destroyed along with
        // their parent get destroyed again, which only marks them once more.
        foreach (Transform transform in Object.FindObjectsOfType<Transform>())
            Object.Destroy(transform.gameObject);

        PhotonNetwork.InRoom = false;
        Host.Load();
        new GameObject("Camera").AddComponent<Camera>().transform.position = new Vector3(0, 1, -3);
    }

    /// <summary>
    /// Single also checks that exactly one tag points at the rig.
    /// </summary>
    private static NameTagComponent TagOf(VRRig rig) => Object.FindObjectsOfType<NameTagComponent>().Single(t => t.vrrig == rig);

    [Fact]
    public void LoadReadsThePrefabAndPatchesOnce()
    {
        // A second load adds a second pair of plugins, yet exactly one postfix on VRRig.Awake is
        // expected.
        Host.Load();

        Assert.Equal("GorillaNametag", Plugin.Instance.nametagObject.name);
        Assert.True(HarmonyPatches.IsPatched);
        Assert.Single(Harmony.GetPatchInfo(AccessTools.Method(typeof(VRRig), "Awake")).Postfixes);
    }

    [Fact]
    public void SpawnerWaitsForTextAndHeadThenSpawnsOneTag()
    {
        VRRig rig = Host.Rig("Remote", false, 0, new Vector3(0, 1, 0));
        GameObject head = rig.headMesh;
        rig.headMesh = null;
        MonoBehaviour.RunFrame();

        Assert.Empty(Object.FindObjectsOfType<NameTagComponent>());
        Assert.NotNull(rig.GetComponent<NameTagSpawner>());

        rig.headMesh = head;
        MonoBehaviour.RunFrame();
        MonoBehaviour.RunFrame();

        Assert.Equal(new[] { TagOf(rig) }, Plugin.Instance.onlineNametags);
        Assert.Null(rig.GetComponent<NameTagSpawner>());
    }

    [Theory]
    [InlineData(5, 5, "Bob", "Bob")]
    [InlineData(7, 4, "Bob", "Bob")]
    [InlineData(11, 8, "Bob", "Bob")]
    [InlineData(2, 0, "  ", "null")]
    public void TagShowsNameAndColoursAboveTheHeadFacingTheCamera(int matIndex, int textSlot, string name, string shown)
    {
        VRRig rig = Host.Rig(name, false, matIndex, new Vector3(0, 1, 3));
        MonoBehaviour.RunFrame();
        MonoBehaviour.RunFrame();
        NameTagComponent tag = TagOf(rig);

        Assert.Equal(shown, tag.nametagText.text);
        Assert.Equal(rig.materialsToChangeTo[textSlot].GetColor("_Color"), tag.nametagText.color);
        Assert.Equal(rig.materialsToChangeTo[matIndex].GetColor("_Color"), tag.nametagImage.color);
        Assert.Same(rig.materialsToChangeTo[matIndex].mainTexture, tag.nametagImage.texture);
        // The tag should sit 0.3 above the head at (0, 1, 3). Facing the camera at (0, 1, -3)
        // gives the direction (0, -0.3, -6), which normalises to about (0, -0.05, -1).
        Assert.Equal(new Vector3(0, 1.3f, 3), tag.transform.position);
        Assert.Equal("(0.00, -0.05, -1.00)", tag.transform.forward.ToString());
    }

    [Fact]
    public void RemoteTagHidesTheOfflineTagUntilOutsideARoom()
    {
        VRRig local = Host.Rig("Local", true, 0, new Vector3(0, 1, 0));
        VRRig remote = Host.Rig("Remote", false, 0, new Vector3(2, 1, 0));
        PhotonNetwork.InRoom = true;
        MonoBehaviour.RunFrame();
        MonoBehaviour.RunFrame();

        Assert.Same(TagOf(local), Plugin.Instance.offlineNametag);
        Assert.False(Plugin.Instance.offlineNametag.gameObject.activeSelf);

        Object.Destroy(remote.gameObject);
        PhotonNetwork.InRoom = false;
        MonoBehaviour.RunFrame();

        Assert.True(Plugin.Instance.offlineNametag.gameObject.activeSelf);
        Assert.Empty(Plugin.Instance.onlineNametags);
    }

    [Fact]
    public void TagOfADestroyedRigDestroysItself()
    {
        VRRig rig = Host.Rig("Remote", false, 0, new Vector3(0, 1, 0));
        MonoBehaviour.RunFrame();
        NameTagComponent tag = TagOf(rig);

        Object.Destroy(rig.gameObject);
        MonoBehaviour.RunFrame();

        // Assert.Null would fail on the reference, which is still live; the engine's == treats a
        // destroyed object as null.
        Assert.True(tag == null);
    }

    [Fact]
    public void NoLeavesHidesOnlyTheForestsOwnLeaves()
    {
        // This frame runs before the forest exists, so the leaves have to be found on a later
        // frame.
        MonoBehaviour.RunFrame();
        string leaves = "leaves_green (combined by EdMeshCombinerSceneProcessor)";
        GameObject forest = Host.Child("Forest", Host.Child("LocalObjects_Prefab", new GameObject("Environment Objects")));
        GameObject other = Host.Child("trunks", forest);
        // This object has the leaves name but sits under trunks rather than directly under Forest,
        // so it must stay active.
        GameObject deeper = Host.Child(leaves, other);
        GameObject own = Host.Child(leaves, forest);
        MonoBehaviour.RunFrame();

        Assert.False(own.activeSelf);
        Assert.True(other.activeSelf);
        Assert.True(deeper.activeSelf);
    }
}
