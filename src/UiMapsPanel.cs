/*
 * Runs the map selection grid. Each child of Tr_grid is named by its numeric map id. Show saves
 * the current map and may pick one random locked map from 1 to 5 to offer as an ad trial, then
 * Refresh sets each cell's scale, label, lock and button. Clicks select an owned map, play the
 * trial ad, or play an ad toward unlocking map 3, and the matching ad events unlock the map.
 * Refresh must run before either ad callback, because both use cells it caches. On close, a scene
 * load happens only if the selected map changed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SoulEngine;
using SoulEngine.UI;
using UnityEngine.UI;
using BlackHole;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class UiMapsPanel : UiPanel
{
    public Transform Tr_grid;
    /// <summary>
    /// Compared with CurMapId on Btn_Close to decide whether a new scene must be loaded.
    /// </summary>
    private int tempCurMapId;//当前记录的地图id
    /// <summary>
    /// Zero means no trial is offered. RandomUnlockMap only returns ids from 1 to 5, so a picked
    /// trial is never zero.
    /// </summary>
    private int tempTryMap;
    /// <summary>
    /// Grid cell of the trial map, set by Refresh and used by Jiesuoditu to hide its lock and tips.
    /// </summary>
    private GameObject tempObjItem;
    //长安
    private GameObject changanObj;
    /// <summary>
    /// Required ad count for map 3, read from its config row. It is only set while map 3 is locked.
    /// </summary>
    private int changanNum;
    private GameObject changanAdsObj;
    protected override void Awake()
    {
        base.Awake();

        Tr_grid = (Transform)UIComponents["Tr_grid"];

        EventControl.AddListener<string,bool>(this, "jiesuoditu",Jiesuoditu);
        EventControl.AddListener<string,bool>(this, "jiesuoditu001",AdsMapCallback);
    }
    public override void Show()
    {
        base.Show();
       
        tempCurMapId = BlackHole.HoleDataMgr.UserData.CurMapId;
     
        // A trial is offered only when fewer than 6 cities are owned, the trial ad is ready and no
        // trial has been used yet (tryMapId is 0).
        if (BlackHole.HoleDataMgr.UserData.CityList.Count < 6 && Singleton<AdsManager>.Instance.AdsReady(Singleton<AdsManager>.Instance.jiesuoditu)&& BlackHole.HoleDataMgr.UserData.tryMapId==0)
        {
            this.tempTryMap = RandomUnlockMap();
        }
       
        Refresh();
    }
    /// <summary>
    /// 随机解锁地图
    /// </summary>
    private int RandomUnlockMap()
    {
        List<int> tempList = new List<int>();
        for (int i = 1; i < 6; i++)
        {
            if (!BlackHole.HoleDataMgr.UserData.IsBuyCity(i))
            {
                tempList.Add(i);
            }
        }
        // Range with int arguments excludes the upper bound, so with candidates [2,4,5] the index
        // is 0, 1 or 2.
        return tempList[UnityEngine.Random.Range(0, tempList.Count)];
    }
    void Refresh()
    {
        for (int i = 0; i < Tr_grid.childCount; i++)
        {
            Transform mapCell = Tr_grid.GetChild(i);

            // The cell's GameObject name is both its map id and the key into ScenesConfig.
            int mapId = Convert.ToInt32(mapCell.name);

            string[] arrCityConfig = BlackHole.ConfigMgr.ScenesConfig[mapId.ToString()];//根据key获取value值，value值是个数组
            Text labUnlock = mapCell.gameObject.GetTextByName("Lab_unlock");
            // Map 3's cell and its Obj_ads child are cached for AdsMapCallback, which updates them
            // without a full Refresh.
            if (mapId == 3)
            {
                changanObj = mapCell.gameObject;
                changanAdsObj = changanObj.GetChildByName("Obj_ads");
            }
            Button btnMap = mapCell.gameObject.GetButtonByName("Btn_bg" + mapId);//地图按钮
            if (BlackHole.HoleDataMgr.UserData.CurMapId == mapId)
            {
                btnMap.transform.localScale = Vector3.one;
            }
            else
            {
                btnMap.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            }
            // Obj_ads is hidden on every cell first. Only the locked map 3 branch, when it is not
            // the trial, turns it back on.
            mapCell.gameObject.GetChildByName("Obj_ads").SetActive(false);
            if (BlackHole.HoleDataMgr.UserData.IsBuyCity(mapId))
            {
                btnMap.enabled = true;
                mapCell.gameObject.GetChildByName("Obj_Tips").SetActive(false);
                mapCell.gameObject.GetChildByName("Obj_unlock").SetActive(false);
                string bestScore = MultiLanguageMgr.GetText(10007);
                string bestProgress = MultiLanguageMgr.GetText(10008);
                // Game modes 1 and 2 show the best score. Any other mode shows the best progress
                // as a percent.
                if (BlackHole.HoleDataMgr.UserData.GameModel == 1 || BlackHole.HoleDataMgr.UserData.GameModel == 2)
                {
                    labUnlock.text = bestScore + "：" + BlackHole.HoleDataMgr.UserData.GetMaxScore(mapId).ToString();
                }
                else
                {
                    labUnlock.text = bestProgress + "：" + BlackHole.HoleDataMgr.UserData.GetMaxProgress(mapId).ToString() + "%";
                }
            }
            else
            {
                // Column 12 holds the required count. Column 0 is an offset added to 11101 to pick
                // the condition text, so an offset of 2 gives text 11103.
                int needValue = int.Parse(arrCityConfig[12]);
                int conditionTextId = 11101 + int.Parse(arrCityConfig[0]);
                int nowValue = 0;
                if (mapId == 1)
                {
                    nowValue = BlackHole.HoleDataMgr.UserData.LoignCount;
                }
                else if (mapId == 2)
                {
                    nowValue = BlackHole.HoleDataMgr.UserData.PlayGameCount;
                }
                else if (mapId == 3)
                {

                    nowValue = BlackHole.HoleDataMgr.UserData.WatchAdsCount;
                    changanNum = needValue;
                }
                else if (mapId == 4)
                {
                    nowValue = BlackHole.HoleDataMgr.UserData.FirstClaModel;
                }
                else if (mapId == 5)
                {
                    nowValue = BlackHole.HoleDataMgr.UserData.FinishSingleModel;
                }
                // The shown progress is capped, so 7 logins against a need of 5 display as (5/5).
                // Map ids outside 1 to 5 keep nowValue at 0.
                if (nowValue > needValue)
                {
                    nowValue = needValue;
                }
                labUnlock.text =MultiLanguageMgr.GetText(conditionTextId) + "(" + nowValue + "/" + needValue + ")";
                mapCell.gameObject.GetChildByName("Obj_unlock").SetActive(true);
                GameObject objTips = mapCell.gameObject.GetChildByName("Obj_Tips");
                // The trial cell's button stays enabled so its click reaches the trial branch in
                // BtnClick. For map 3, the ad icon is hidden because the trial replaces the
                // watch-ads path.
                if (this.tempTryMap != 0 && mapId == this.tempTryMap)
                {
                    SDKManager.Instance.Event("show_trymap");
                    objTips.SetActive(true);
                    this.tempObjItem = mapCell.gameObject;
                    btnMap.enabled = true;
                    //长安要特殊处理
                    if (mapId == 3)
                    {
                        changanAdsObj.SetActive(false);
                    }
                }
                else if(mapId == 3)
                {
                    objTips.SetActive(false);
                    changanAdsObj.SetActive(true);
                    btnMap.enabled = true;

                }
                else
                {
                    objTips.SetActive(false);

                    // Any other locked map gets a disabled button, so it cannot be clicked.
                    btnMap.enabled = false;
                }
            }
        }
    }
    /// <summary>
    /// Applies the same scale rule as Refresh, but tweened over 0.2 seconds. It is called after
    /// CurMapId changes.
    /// </summary>
    void BigSmall()
    {
        for (int i = 0; i < Tr_grid.childCount; i++)
        {
            Transform mapCell = Tr_grid.GetChild(i);
            
            int mapId = Convert.ToInt32(mapCell.name);
            Button btnMap = mapCell.gameObject.GetButtonByName("Btn_bg" + mapId);//地图按钮
            if (BlackHole.HoleDataMgr.UserData.CurMapId == mapId)
            {
                btnMap.transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.Linear);
                
            }
            else
            {
                btnMap.transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 0.2f).SetEase(Ease.Linear);
            }
        }
    }
    public override void BtnClick(GameObject btn)
    {
        base.BtnClick(btn);

        // Buttons such as Btn_Close keep -1, so none of the map branches run for them.
        int nIndex = -1;
        if (btn.name == "Btn_bg0")
        {
            nIndex = 0;
        }
        if (btn.name == "Btn_bg1")
        {
            nIndex = 1;
        }
        if (btn.name == "Btn_bg2")
        {
            nIndex = 2;
        }
        if (btn.name == "Btn_bg3")
        {
            nIndex = 3;
        }
        if (btn.name == "Btn_bg4")
        {
            nIndex = 4;
        }
        if (btn.name == "Btn_bg5")
        {
            nIndex = 5;
        }
        Log.Error(nIndex + " , tempCurMapId == " + tempCurMapId);
        // Selecting an owned map only changes CurMapId and the scales. The scene itself is loaded
        // later, on Btn_Close.
        if (nIndex != -1 && BlackHole.HoleDataMgr.UserData.IsBuyCity(nIndex))
        {
            BlackHole.HoleDataMgr.UserData.CurMapId = nIndex;
            BigSmall();
        }
        else if (this.tempTryMap != 0 && nIndex == this.tempTryMap)
        {
            // If the ad is not ready, a network tip is shown and the method returns, so no ad call
            // is made.
            if (!Singleton<AdsManager>.Instance.AdsReady(Singleton<AdsManager>.Instance.jiesuoditu))
            {
                PanelRoot.TipsPanel.NewChildPanel<UiTipsNetPanel>("UI/UiTips/UiTipsNetPanel", LoadType.Resources).Show();
                return;
            }
            Singleton<SDKManager>.Instance.Event("tap_trymap");
            Singleton<AdsManager>.Instance.ShowAds(Singleton<AdsManager>.Instance.jiesuoditu);
        }
        else if (nIndex == 3)//长安
        {
            if (!Singleton<AdsManager>.Instance.AdsReady(Singleton<AdsManager>.Instance.mapchangan))
            {
                PanelRoot.TipsPanel.NewChildPanel<UiTipsNetPanel>("UI/UiTips/UiTipsNetPanel", LoadType.Resources).Show();
                return;
            }
            Singleton<AdsManager>.Instance.ShowAds(Singleton<AdsManager>.Instance.mapchangan);
          


        }
        if (btn.name == "Btn_Close")//关闭
        {
            // A scene loads only when the map differs from the one saved in Show and is owned. For
            // example, opening on map 0, choosing 2 and closing sends "tap_map3", since the event
            // uses the id plus one, then loads the scene named in column 1.
            if (tempCurMapId != BlackHole.HoleDataMgr.UserData.CurMapId && BlackHole.HoleDataMgr.UserData.IsBuyCity(BlackHole.HoleDataMgr.UserData.CurMapId))
            {
                SDKManager.Instance.Event("tap_map"+ (BlackHole.HoleDataMgr.UserData.CurMapId+1));
                string[] arrCityConfig = BlackHole.ConfigMgr.ScenesConfig[BlackHole.HoleDataMgr.UserData.CurMapId.ToString()];//根据key获取value值，value值是个数组
                BlackHole.CommonData.SceneName = arrCityConfig[1];
                
                base.Hide();
                // The loading panel receives a callback that shows the menu panel, while the
                // direct branch below shows the menu at once.
                PanelRoot.TipsPanel.NewChildPanel<UiSceneLoadPanel>("UI/UiTips/UiSceneLoadPanel", LoadType.Resources).Set(delegate
                {


                    PanelRoot.WinPanel.GetChildPanel<UiMenuPanel>().Show();

                });

                SceneManager.LoadScene(arrCityConfig[1]);
            }
            else
            {
                base.Hide();
                PanelRoot.WinPanel.GetChildPanel<UiMenuPanel>().Show();
            }
        }
    }
    /// <summary>
    /// The event name is ignored. On success, the trial map is unlocked and made current, and
    /// storing tryMapId stops Show from offering another trial.
    /// </summary>
    private void Jiesuoditu(string name, bool state)
    {
        if (state)
        {
            SDKManager.Instance.Event("success_trymap");
            tempObjItem.GetChildByName("Obj_unlock").SetActive(false);
            tempObjItem.GetChildByName("Obj_Tips").SetActive(false);
            BlackHole.HoleDataMgr.UserData.AddCity(tempTryMap);
            BlackHole.HoleDataMgr.UserData.CurMapId = tempTryMap;
            BlackHole.HoleDataMgr.UserData.tryMapId = tempTryMap;
            BigSmall();
        }
    }
    /// <summary>
    /// Each successful ad adds one to WatchAdsCount and updates the label, without capping it. When
    /// the count reaches changanNum (for example, the third ad when 3 are needed), map 3 is
    /// unlocked, made current, and its label switches to best score or progress using the same mode
    /// rule as Refresh.
    /// </summary>
    private void AdsMapCallback(string name, bool state)
    {
        if (state)
        {
            BlackHole.HoleDataMgr.UserData.WatchAdsCount++;
            changanObj.GetTextByName("Lab_unlock").text = MultiLanguageMgr.GetText(11104) + "(" + BlackHole.HoleDataMgr.UserData.WatchAdsCount + "/" + changanNum + ")";
            if (BlackHole.HoleDataMgr.UserData.WatchAdsCount >= changanNum)
            {
                BlackHole.HoleDataMgr.UserData.AddCity(3);
                BlackHole.HoleDataMgr.UserData.CurMapId = 3;
                
                SDKManager.Instance.Event("unlock_changan");
                changanObj.GetChildByName("Obj_unlock").SetActive(false);
                changanAdsObj.SetActive(false);
                string bestScore = MultiLanguageMgr.GetText(10007);
                string bestProgress = MultiLanguageMgr.GetText(10008);
                if (BlackHole.HoleDataMgr.UserData.GameModel == 1 || BlackHole.HoleDataMgr.UserData.GameModel == 2)
                {
                    changanObj.GetTextByName("Lab_unlock").text = bestScore + "：" + BlackHole.HoleDataMgr.UserData.GetMaxScore(3).ToString();
                }
                else
                {
                    changanObj.GetTextByName("Lab_unlock").text = bestProgress + "：" + BlackHole.HoleDataMgr.UserData.GetMaxProgress(3).ToString() + "%";
                }
                BigSmall();
            }
        }

    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
