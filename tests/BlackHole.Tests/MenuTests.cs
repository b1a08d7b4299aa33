using System.IO;
using BlackHole;
using SoulEngine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public partial class MenuTests
{
    /// <summary>
    /// Wiped at each Start unless keepSave is set, so a test reads only the save its own run wrote.
    /// </summary>
    private static readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "BlackHoleTests");

    private static UiMenuPanel Start(SystemLanguage language = SystemLanguage.English, bool keepSave = false, int height = 1280)
    {
        Host.Reset();
        if (!keepSave && Directory.Exists(SaveFolder)) Directory.Delete(SaveFolder, true);
        (Application.persistentDataPath, Application.systemLanguage, Screen.height) = (SaveFolder, language, height);
        HoleDataMgr.UserData = null;
        AdsManager.Instance.NotReady.Clear();
        SDKManager.Instance.Paid = false;
        new GameObject("PanelRoot").AddComponent<PanelRoot>();
        Host.Frames(60);
        return PanelRoot.WinPanel.GetChildPanel<UiMenuPanel>();
    }

    // As the player does: 60 frames after each command.
    private static void Tap(string name)
    {
        Host.Tap(name);
        Host.Frames(60);
    }

    private static void Drag(string name, float dx, float dy)
    {
        Host.Drag(name, dx, dy);
        Host.Frames(60);
    }

    private static GameObject Child(Component root, string name) => root.transform.GetChildByName(name).gameObject;
    private static string Text(Component root, string name) => Child(root, name).GetComponent<Text>().text;
    private static float Scale(string name) => Host.Find(name).transform.localScale.x;

    [Theory]
    [InlineData(SystemLanguage.English, 6)]
    [InlineData(SystemLanguage.Chinese, 2)]
    public void MenuOpensWithTheMapNamesInTheSystemLanguage(SystemLanguage language, int column)
    {
        UiMenuPanel menu = Start(language);
        Assert.True(menu.gameObject.activeInHierarchy);
        // Map names 0 to 4 come from column 6 of each scene row in English and from column 2 in
        // Chinese, matching the data rows.
        for (int i = 0; i < 5; i++) Assert.Equal(ConfigMgr.ScenesConfig[i.ToString()][column], Text(menu, "Lab_name" + i));
    }

    [Fact]
    public void DraggingTheMapScrollHighlightsAndSnapsToTheNearestMap()
    {
        UiMenuPanel menu = Start();
        // At rest the selected map 0 is scaled to 1.4 and its neighbour to 0.8.
        Assert.Equal((1.4f, 0.8f), (Scale("View0"), Scale("View1")));
        Assert.Equal("Completed 0.0%", Text(menu, "Lab_condition0"));
        Assert.True(Child(menu, "Obj_lock1").activeSelf);
        // No frames follow this drag, so the next asserts see the state mid-drag: the background
        // is already tinted for map 1 and map 0's name is hidden.
        Host.Drag("ScrollView", 0, 520);
        Assert.Equal(ConfigMgr.ScenesConfig["1"][10].ConvertToColor(), menu.RawImg_bg2.color);
        Assert.False(Child(menu, "Lab_name0").activeSelf);
        Host.Frames(60);
        Assert.Equal(1, CommonData.CurMapId);
        // Map 0 rests at 1 and map 1 at 0.75 on the normalized scroll, so the snap leaves 0.75.
        Assert.Equal(0.75f, Host.Find("ScrollView").GetComponent<ScrollRect>().verticalNormalizedPosition, 0.01f);
        Assert.Equal((0.8f, 1.4f), (Scale("View0"), Scale("View1")));
        Assert.True(Child(menu, "Lab_name1").activeSelf);
    }

    [Fact]
    public void MapScrollTieGoesToTheLowerIndex()
    {
        Start();
        // 0.875 is exactly halfway between map 0 at 1 and map 1 at 0.75, and the tie must pick map
        // 0.
        Host.Find("ScrollView").GetComponent<ScrollRect>().verticalNormalizedPosition = 0.875f;
        Host.Frames(1);
        Assert.Equal(0, CommonData.CurMapId);
    }

    [Fact]
    public void TallScreenRespacesTheMapGrid()
    {
        Start(height: 1600);
        // For height 1600, which is 1.25 times the default 1280 and 320 above it: 60 * 1.25 = 75,
        // 320 / 2 / 5 is integer division giving 32, and adding 2.5 makes 109.5.
        Assert.Equal(new Vector2(0, 60 * 1.25f + 320 / 2 / 5f + 2.5f), Host.Find("Tr_GridItem").GetComponent<GridLayoutGroup>().spacing);
    }

    [Fact]
    public void PressGrowsTheButtonAndReleaseRestoresIt()
    {
        Start();
        Host.Press("Point_Skin");
        Assert.Equal(1.08f, Scale("Btn_Skin"), 3);
        Host.Release("Point_Skin");
        Assert.Equal(1f, Scale("Btn_Skin"));
    }
}
