using System.IO;
using System.Linq;
using BlackHole;
using SoulEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public partial class MenuTests
{
    /// <summary>
    /// Reads the HoleColorImage tint of the skin item named by id; skin 8 shows black while locked
    /// and white once unlocked.
    /// </summary>
    private static Color SkinColor(Component panel, string id) => Child(panel, id).GetComponent<Transform>().GetImageByName("HoleColorImage").color;

    [Fact]
    public void SkinPickerUnlocksSkinEightByVideoAndConfirmsIt()
    {
        UiMenuPanel menu = Start();
        Tap("Btn_Skin");
        var picker = menu.GetChildPanel<UiChangSkinPanel>();
        // The picker lists 23 skin items, and item 1's tint comes from column 2 of its skin row.
        Assert.Equal(23, Child(picker, "Content").transform.childCount);
        Assert.Equal(ConfigMgr.SkinConfig["1"][2].ConvertToColor(), SkinColor(picker, "1"));
        // Item 0, the skin in use at start (CurSkin is 0), shows its DuiImage.
        Assert.True(Child(Child(picker, "0").transform, "DuiImage").activeSelf);
        Assert.Equal(Color.black, SkinColor(picker, "8"));
        // A horizontal drag of -1600 brings skin 8 to the front, where the grey cover and the
        // video tip show.
        Drag("ScrollView", -1600, 0);
        Assert.True(Host.Find("GreyImage").activeSelf);
        Assert.Equal("Watch a video to get it free", Text(picker, "Lab_tips"));
        Tap("Btn_Video");
        Assert.Equal(Color.white, SkinColor(picker, "8"));
        Assert.True(Child(menu, "Obj_NewSkin").activeSelf);
        Tap("Btn_Sure");
        Assert.Equal(8, HoleDataMgr.UserData.CurSkin);
        Assert.False(picker.gameObject.activeSelf);
    }

    [Fact]
    public void LockedSkinCannotBeConfirmed()
    {
        UiMenuPanel menu = Start();
        Tap("Btn_Skin");
        // A drag of -1800 stops on a skin that is still locked, so Btn_Sure leaves CurSkin at 0
        // and the picker open.
        Drag("ScrollView", -1800, 0);
        Tap("Btn_Sure");
        Assert.Equal(0, HoleDataMgr.UserData.CurSkin);
        Assert.True(menu.GetChildPanel<UiChangSkinPanel>().gameObject.activeSelf);
    }

    [Fact]
    public void ReceiveSkinPanelPlaysTheVideoThenCloses()
    {
        UiMenuPanel menu = Start();
        Tap("Btn_ReceiveSkin");
        var panel = menu.GetChildPanel<UiReceiveSkinPanel>();
        // Set by hand so the test can see that finishing the video clears it.
        menu.isClickSkin = true;
        Tap("Btn_Video");
        Assert.False(panel.gameObject.activeSelf);
        Assert.False(menu.isClickSkin);
        Tap("Btn_ReceiveSkin");
        Tap("Btn_X");
        Assert.False(panel.gameObject.activeSelf);
    }

    private static UiMapsPanel OpenMaps()
    {
        Tap("Btn_Map");
        return PanelRoot.WinPanel.GetChildPanel<UiMapsPanel>();
    }

    [Fact]
    public void MapsPanelUnlocksTheTryMapByVideoAndLoadsItsScene()
    {
        UiMenuPanel menu = Start();
        UiMapsPanel maps = OpenMaps();
        Assert.False(menu.gameObject.activeSelf);
        Assert.Equal("Best score：0", Text(Child(maps, "0").transform, "Lab_unlock"));
        Assert.Equal("Days logged in(0/3)", Text(Child(maps, "1").transform, "Lab_unlock"));
        // Exactly one of maps 1 to 5 must show Obj_Tips; Single throws if there are none or
        // several.
        int tryMap = Enumerable.Range(1, 5).Single(id => Child(Child(maps, id.ToString()).transform, "Obj_Tips").activeSelf);
        Tap("Btn_bg" + tryMap);
        Assert.True(HoleDataMgr.UserData.IsBuyCity(tryMap));
        Assert.Equal((tryMap, tryMap), (HoleDataMgr.UserData.CurMapId, HoleDataMgr.UserData.tryMapId));
        Assert.Equal(1f, Scale("Btn_bg" + tryMap));
        Tap("Btn_Close");
        // Closing the maps panel loads the scene named in column 1 of the try map's row, shows the
        // menu again and leaves no load panel.
        Assert.Equal(ConfigMgr.ScenesConfig[tryMap.ToString()][1], SceneManager.GetActiveScene().name);
        Assert.True(menu.gameObject.activeSelf);
        Assert.Null(PanelRoot.TipsPanel.GetChildPanel<UiSceneLoadPanel>());
    }

    [Fact]
    public void ChanganUnlocksWhenTheVideoCountReachesItsNeed()
    {
        Start();
        // The try map is set to 5, away from maps 2 and 3 tapped below, and the video count starts
        // at 3.
        HoleDataMgr.UserData.tryMapId = 5;
        HoleDataMgr.UserData.WatchAdsCount = 3;
        UiMapsPanel maps = OpenMaps();
        Tap("Btn_bg2");
        Tap("Btn_bg3");
        // After the taps on maps 2 and 3 the count reads 4 of 5, and map 3 stays locked until one
        // more tap brings it to 5.
        Assert.Equal("Videos watched(4/5)", Text(Child(maps, "3").transform, "Lab_unlock"));
        Assert.False(HoleDataMgr.UserData.IsBuyCity(3));
        Tap("Btn_bg3");
        Assert.True(HoleDataMgr.UserData.IsBuyCity(3));
        Assert.Equal(3, HoleDataMgr.UserData.CurMapId);
    }

    [Fact]
    public void AdNotReadyShowsTheNetTipsInstead()
    {
        Start();
        HoleDataMgr.UserData.tryMapId = 5;
        OpenMaps();
        // With this ad not ready, ShowAds returns without firing events, so no video is counted
        // and the net tip shows.
        AdsManager.Instance.NotReady.Add(AdsManager.Instance.mapchangan);
        Tap("Btn_bg3");
        Assert.Equal(0, HoleDataMgr.UserData.WatchAdsCount);
        Assert.Equal("The video is not ready. Please try again later.", Text(PanelRoot.TipsPanel, "Lab_tips"));
        // Tapping the mask removes the tip panel outright rather than hiding it.
        Tap("Btn_Mask");
        Assert.Null(PanelRoot.TipsPanel.GetChildPanel<UiTipsNetPanel>());
    }

    [Fact]
    public void PaidOfferGrantsCoinsAndSkinAndCloses()
    {
        UiMenuPanel menu = Start();
        int unlocked = -1;
        // The listener is keyed to this test object and removed before the asserts, because
        // EventControl is shared by all tests.
        EventControl.AddListener<int>(this, "Skin_Unlock", id => unlocked = id);
        SDKManager.Instance.Paid = true;
        Tap("Btn_ActiveBuy");
        Tap("Btn_Buy");
        EventControl.RemoveListener(this);
        // One paid purchase gives 1500 coins, sets buyCoin to 1, unlocks skin 22 and writes the
        // save file.
        Assert.Equal((1500, 1, 22), (HoleDataMgr.UserData.CurCoin, HoleDataMgr.UserData.buyCoin, unlocked));
        Assert.NotNull(HoleDataMgr.UserData.GetSkin(22));
        Assert.Contains("\"CurCoin\":1500", File.ReadAllText(Path.Combine(SaveFolder, "UserData.json")));
        Assert.Equal("+1500", Text(PanelRoot.TipsPanel, "Lab_coin"));
        Assert.Null(menu.GetChildPanel<UiActiveBuyPanel>());
        // A further Pay event after the panel is gone leaves the coins at 1500.
        EventControl.Dispatch<bool, string>(this, "Pay", true, "hole0002");
        Assert.Equal(1500, HoleDataMgr.UserData.CurCoin);
    }

    [Fact]
    public void UnpaidOfferGrantsNothing()
    {
        UiMenuPanel menu = Start();
        Tap("Btn_ActiveBuy");
        // After 60 frames the panel background has reached full scale.
        Assert.Equal(1f, Scale("Tr_bg"));
        Tap("Btn_Buy");
        Assert.Equal(0, HoleDataMgr.UserData.CurCoin);
        Assert.Null(HoleDataMgr.UserData.GetSkin(22));
        Tap("Btn_Close");
        // An unpaid offer stays open until Btn_Close, which hides the panel instead of removing
        // it.
        Assert.False(menu.GetChildPanel<UiActiveBuyPanel>().gameObject.activeSelf);
    }

    [Fact]
    public void RemoveAdsPanelPlaysItsVideoThenCloses()
    {
        UiMenuPanel menu = Start();
        var panel = menu.GetChildPanel<UiAdvertisingPanel>();
        // The remove-ads panel exists from the start but stays hidden until Btn_NoAds is tapped.
        Assert.False(panel.gameObject.activeSelf);
        Tap("Btn_NoAds");
        Tap("Btn_Sure");
        Assert.False(panel.gameObject.activeSelf);
    }

    [Fact]
    public void SavedDataIsReadBackAtTheNextStart()
    {
        Start();
        string file = Path.Combine(SaveFolder, "UserData.json");
        // Raises the saved Level from 0 to 5 on disk before a restart that keeps the save, after
        // which map 1 shows unlocked and is listed in CityList.
        File.WriteAllText(file, File.ReadAllText(file).Replace("\"Level\":0", "\"Level\":5"));
        UiMenuPanel menu = Start(keepSave: true);
        Assert.False(Child(menu, "Obj_lock1").activeSelf);
        Assert.Contains(1, HoleDataMgr.UserData.CityList);
    }
}
