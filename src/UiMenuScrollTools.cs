/*
 * Drives the menu's vertical map selector. Awake finds each entry's unlock button, name, condition
 * label, lock image and camera by index-suffixed child names and fills the texts from ScenesConfig
 * for the current language. It then calls RefreshScroll, which marks each map locked or unlocked.
 * While the list moves fast or is dragged, Update enlarges the entry nearest the scroll position.
 * Once the list slows, Update eases it onto the nearest of five snap points and publishes that
 * index as CommonData.CurMapId.
 */
using BlackHole;
using DG.Tweening;
using SoulEngine;
using SoulEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UiMenuScrollTools : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    public RectTransform[] rawImages;
    private Button[] unlocks;
    private Text[] names;
    private Text[] conditions;
    private List<GameObject> conditionList;
    private GameObject[] lockImgs;
    private GameObject[] cameras;
    private Vector3 tempConditionVec;
    private float targetPosition = 1f;
    public float moveSpeed = 9f;
    private int preIndex;
    /// <summary>
    /// One normalized position per entry, from top (1) to bottom (0). CheckIndex can only return 0
    /// to 4, and HighLightImage addresses cameras 0 to 4, so five entries are expected.
    /// </summary>
    private float[] snapPositions = { 1f, 0.75f, 0.5f, 0.25f, 0.0f };
    public UiMenuPanel uiMenuPanel;
    private ScrollRect scrollRect;
    private bool isDrag;

    public Transform TrGridItem;
    public Transform TrContent;

   

    void Awake()
    {
        preIndex = 0;
        scrollRect = GetComponent<ScrollRect>();
        unlocks = new Button[rawImages.Length];
        names = new Text[rawImages.Length];
        conditions = new Text[rawImages.Length];
        lockImgs = new GameObject[rawImages.Length];
        cameras = new GameObject[rawImages.Length];
        if (rawImages != null && rawImages.Length > 0)
        {
            for (int i = 0; i < rawImages.Length; i++)
            {
                unlocks[i] = rawImages[i].Find("Btn_unLock" + i).GetComponent<Button>();
                names[i] = rawImages[i].parent.Find("Lab_name" + i).GetComponent<Text>();
                conditions[i] = rawImages[i].Find("Lab_condition" + i).GetComponent<Text>();
                lockImgs[i] = rawImages[i].Find("Obj_lock" + i).gameObject;
                // Chinese uses ScenesConfig columns 2 and 3, and any other language uses 6 and 7.
                if (MultiLanguageMgr.LType == LanguageType.Chinese)
                {
                    names[i].text = ConfigMgr.ScenesConfig[i.ToString()][2];
                    conditions[i].text = ConfigMgr.ScenesConfig[i.ToString()][3];
                }
                else
                {
                    names[i].text = ConfigMgr.ScenesConfig[i.ToString()][6];
                    conditions[i].text = ConfigMgr.ScenesConfig[i.ToString()][7];
                }
                cameras[i] = rawImages[i].parent.Find("Camera").gameObject;
            }
        }
        // Unlocked labels return to this position, and RefreshScroll shifts locked ones 15 units
        // to its right.
        tempConditionVec = conditions[0].transform.localPosition;
        conditionList = new List<GameObject>();
        RefreshScroll();
        // Progress labels collected by RefreshScroll are shown only when GameModel is 1.
        EnableConditions(HoleDataMgr.UserData.GameModel == 1);

        // Screens taller than 1280 stretch the grid by FixedSize.y / 1280 and share half the extra
        // height among the grid children. At 1600 with 4 children, vertical spacing gains 160 / 4
        // + 2.5 = 42.5.
        if (UiManager.FixedSize.y > 1280)
        {
            TrGridItem = transform.GetChildByName("Tr_GridItem");
            TrContent = transform.GetChildByName("Content");

            TrGridItem.GetComponent<RectTransform>().anchoredPosition3D *= UiManager.FixedSize.y / 1280;
            TrGridItem.GetComponent<GridLayoutGroup>().spacing *= UiManager.FixedSize.y / 1280;
            TrGridItem.GetComponent<GridLayoutGroup>().spacing += new Vector2(0, (UiManager.FixedSize.y-1280)/2 / TrGridItem.childCount + 2.5f);
            TrContent.GetComponent<RectTransform>().sizeDelta *= UiManager.FixedSize.y / 1280;
        }
    }

    void OnEnable()
    {
        // Turns every camera on; HighLightImage later narrows this to the selected entry and its
        // neighbours.
        for (int i = 0; i < cameras.Length; i++)
        {
            cameras[i].SetActive(true);
        }
    }

    void Start()
    {
        for (int i = 0; i < cameras.Length; i++)
        {
            cameras[i].SetActive(true);
        }
        StartCoroutine(InitTexture());
    }

    IEnumerator InitTexture()
    {
        // Waits one frame before the first highlight of entry 0.
        yield return null;
        HighLightImage(0);
    }


    void Update()
    {
        if (!isDrag)
        {
            // Below speed 120 the list counts as settled. It then lerps toward the nearest snap
            // point at moveSpeed and refreshes the unlock buttons, the centred name and CurMapId
            // every frame. Faster movement only moves the highlight.
            if (scrollRect.velocity.magnitude < 120)
            {
                int index = CheckIndex();
                targetPosition = snapPositions[index];
                scrollRect.verticalNormalizedPosition = Mathf.Lerp(scrollRect.verticalNormalizedPosition, targetPosition, Time.deltaTime * moveSpeed);
                EnableUnlock(true);
                ShowCityName(true, index);
                CommonData.CurMapId = index;
            }
            else
            {
                int index = CheckIndex();
                HighLightImage(index);
            }
        }
        else
        {
            int index = CheckIndex();
            HighLightImage(index);
        }
    }

    private void ShowIOSAds(int index)
    {
        // Acts only without ad removal, for a map not bought, and when the adsIos3 ad is ready. An
        // existing try-play panel is reused only while inactive, so a visible one is not reopened.
        if (HoleDataMgr.UserData.RemoveAds == 0 && !HoleDataMgr.UserData.IsBuyCity(index) && AdsManager.Instance.AdsReady(AdsManager.Instance.adsIos3))
        {
            UiTryPlayMapPanel tryPlayPanel = uiMenuPanel.GetChildPanel<UiTryPlayMapPanel>();
            if (tryPlayPanel == null)
            {
                tryPlayPanel = uiMenuPanel.NewChildPanel<UiTryPlayMapPanel>("UI/UiMenu/UiTryPlayMapPanel", LoadType.Resources);
                tryPlayPanel.ShowTryPlayMap(index);
            }
            else if (tryPlayPanel != null && !tryPlayPanel.gameObject.activeInHierarchy)
            {
                tryPlayPanel.ShowTryPlayMap(index);
            }
        }
    }

    public void RefreshScroll()
    {
        for (int i = 0; i < rawImages.Length; i++)
        {
            int tmpNeedLevel = int.Parse(ConfigMgr.ScenesConfig[i.ToString()][4]);
            int tmpNeedStarNum = int.Parse(ConfigMgr.ScenesConfig[i.ToString()][5]);
            // A map is open if it is the first, if Level reaches the positive value in column 5,
            // or if it was bought. A column 5 of 0 never unlocks by level.
            if (i == 0 || (HoleDataMgr.UserData.Level >= tmpNeedStarNum && tmpNeedStarNum > 0) || HoleDataMgr.UserData.IsBuyCity(i))
            {
                HoleDataMgr.UserData.AddCity(i, true);
                UnitySingleton<SceneMgr>.Instance.Record();
                lockImgs[i].SetActive(false);
                int curValue = HoleDataMgr.UserData.GetMaxScore(i);
                // Progress is the best score capped at column 8 and shown with one decimal. For
                // example, 45 of 120 gives "37.5%", and 150 of 120 is capped to "100.0%".
                int maxValue = int.Parse(ConfigMgr.ScenesConfig[i.ToString()][8]);
                if (curValue > maxValue)
                {
                    curValue = maxValue;
                }
                string scale = ((double)curValue / maxValue * 100d).ToString("0.0") + "%";
                if (MultiLanguageMgr.LType == LanguageType.Chinese)
                {
                    conditions[i].text = "吞噬进度 " + scale;
                }
                else
                {
                    conditions[i].text = "Completed " + scale;
                }
                conditions[i].transform.GetChild(0).gameObject.SetActive(false);
                conditions[i].transform.localPosition = tempConditionVec;
                // Only unlocked labels join the list that EnableConditions toggles.
                conditionList.Add(conditions[i].gameObject);
            }
            else
            {
                lockImgs[i].SetActive(true);
                if (MultiLanguageMgr.LType == LanguageType.Chinese)
                {
                    conditions[i].text = ConfigMgr.ScenesConfig[i.ToString()][3];
                }
                else
                {
                    conditions[i].text = ConfigMgr.ScenesConfig[i.ToString()][7];
                }
                // Locked entries show the requirement text, with its first child visible and the
                // label shifted 15 units right.
                conditions[i].transform.GetChild(0).gameObject.SetActive(true);
                conditions[i].transform.localPosition = new Vector3(tempConditionVec.x + 15f, tempConditionVec.y, tempConditionVec.z);

            }
        }
    }

    public void HighLightImage(int index)
    {
        if (rawImages != null && rawImages.Length > 0)
        {
            for (int i = 0; i < rawImages.Length; i++)
            {
                if (i == index)
                {
                    // The selected entry tweens to 1.4 and the rest to 0.8 over 0.6 s with an
                    // OutBack ease, and the background colours follow the selected map.
                    rawImages[i].transform.DOScale(Vector3.one * 1.4f, 0.6f).SetEase(Ease.OutBack);
                    ChangeBg(i);
                }
                else
                {
                    rawImages[i].transform.DOScale(Vector3.one * 0.8f, 0.6f).SetEase(Ease.OutBack);
                }

                // A camera stays on only while its own entry or an adjacent one is selected; for
                // example, index 2 enables cameras 1, 2 and 3.
                cameras[0].SetActive(index == 0 || index == 1);
                cameras[1].SetActive(index == 0 || index == 1 || index == 2);
                cameras[2].SetActive(index == 1 || index == 2 || index == 3);
                cameras[3].SetActive(index == 2 || index == 3 || index == 4);
                cameras[4].SetActive(index == 3 || index == 4);
            }
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        EnableUnlock(false);
        // With isShow false the index is ignored and every name is hidden.
        ShowCityName(false, 1);
        isDrag = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Snapping resumes in Update once velocity falls below 120.
        isDrag = false;
    }

    int CheckIndex()
    {
        // Returns the nearest snap index, and the strict < keeps the lower index on ties. For 0.6
        // the distances are 0.4, 0.15, 0.1, 0.35 and 0.6, so the result is index 2.
        float value = scrollRect.verticalNormalizedPosition;
        int index = 0;
        float offset = Mathf.Abs(snapPositions[index] - value);
        for (int i = 0; i < snapPositions.Length; i++)
        {
            float temp = Mathf.Abs(snapPositions[i] - value);
            if (temp < offset)
            {
                index = i;
                offset = temp;
            }
        }
        return index;
    }

    public void OnDrag(PointerEventData eventData)
    {
        isDrag = true;
    }

    private void EnableUnlock(bool enable)
    {
        if (unlocks != null && unlocks.Length > 0)
        {
            for (int i = 0; i < unlocks.Length; i++)
            {
                // Disables only the Button components, so the unlock buttons stay visible but
                // ignore taps during a drag.
                unlocks[i].enabled = enable;
            }
        }
    }

    private void ShowCityName(bool isShow, int index)
    {
        if (names != null && names.Length > 0)
        {
            for (int i = 0; i < names.Length; i++)
            {
                if (isShow)
                {
                    if (index != i)
                    {
                        names[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        names[i].gameObject.SetActive(true);
                    }
                }
                else
                {
                    names[i].gameObject.SetActive(false);
                }
            }
        }
    }

    public void EnableConditions(bool state)
    {
        foreach (GameObject obj in conditionList)
        {
            obj.SetActive(state);
        }
    }

    private void ChangeBg(int index)
    {
        // Column 9 colours the first background; column 10 colours the second background and both
        // block images.
        uiMenuPanel.RawImg_bg1.color = ConfigMgr.ScenesConfig[index.ToString()][9].ConvertToColor();
        uiMenuPanel.RawImg_bg2.color = ConfigMgr.ScenesConfig[index.ToString()][10].ConvertToColor();
        uiMenuPanel.Img_BlockImg.color = ConfigMgr.ScenesConfig[index.ToString()][10].ConvertToColor();
        uiMenuPanel.Img_BlockImg2.color = ConfigMgr.ScenesConfig[index.ToString()][10].ConvertToColor();
    }
}
