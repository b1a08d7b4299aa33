/*
 * Lets the player browse skins in a centring scroll list and confirm one. Awake builds one item
 * per skin config row, centres the list on the saved skin and installs a scroll-stop callback.
 * That callback keeps TrCurMiddleItem up to date, and the confirm button, the tips panel and the
 * ad buttons all read it. Lock state is carried by item colour: UpdateSkinUnlock paints unowned
 * skins with lockColor, and later checks compare against that colour.
 */
using UnityEngine;
using SoulEngine;
using SoulEngine.UI;
using UnityEngine.UI;
namespace BlackHole
{
    public class UiChangSkinPanel : UiPanel
    {
        private UiSkinTipsPanel _skinTipsPanel;
        public ScrollRectOnCenter ScrollRect;
        public RectTransform TrContent;
        public Transform TrMiddlePosition;
        public Transform TrGreyImage;
        public Transform TrCurMiddleItem;
        public Button BtnSure, BtnVideo;

        private int _count = 0;
        private bool _unLock = true;

		/// <summary>
		/// 锁定颜色
		/// </summary>
		protected Color lockColor = Color.black;

		protected override void Awake()
		{
			base.Awake();
			// Paired with RemoveListener in OnDestroy; rewarded ad results come back through this
			// event.
			EventControl.AddListener<string>(this, "AdsDone", AdsDone);

			_skinTipsPanel = NewChildPanel<UiSkinTipsPanel>("UI/UiMenu/UiSkinTipsPanel", LoadType.Resources);

			TrMiddlePosition = (Transform)UIComponents["Tr_MiddlePosition"];
			BtnSure = (Button)UIComponents["Btn_Sure"];
			BtnVideo = (Button)UIComponents["Btn_Video"];

			ScrollRect = transform.GetChildByName("ScrollView").GetComponentInChildren<ScrollRectOnCenter>();
			TrContent = transform.GetChildByName("Content").GetComponent<RectTransform>();
			TrGreyImage = transform.GetChildByName("GreyImage");

			// Items are created before the list is centred on the saved skin, so the centring and
			// MiddleItem can see them.
			LoadSkinsByConfig();

			TrContent.anchoredPosition3D = new Vector3(TrContent.sizeDelta.x / 2, -122, 0);
			ScrollRect.SetIndexCenter(HoleDataMgr.UserData.CurSkin);
			TrCurMiddleItem = ScrollRect.MiddleItem;
			ShowDuiImage(TrCurMiddleItem);

			ListenToScrollStopCallback();
		}

		public override void BtnClick(GameObject btn)
		{
			base.BtnClick(btn);

			if (btn.name == "Btn_Sure")
			{
				// Only an owned skin is confirmed, because GetSkin is null for a locked one, so
				// confirm on a locked item does nothing. The item name is the skin id assigned in
				// LoadSkinsByConfig.
				if (TrCurMiddleItem != null && HoleDataMgr.UserData.GetSkin(int.Parse(TrCurMiddleItem.name)) != null)
				{
					HoleDataMgr.UserData.CurSkin = int.Parse(TrCurMiddleItem.name);
					ParentPanel.GetMediator<UiMenuMediator>().ActiveChangeSkinPanel(false);
				}
			}
			if (btn.name == "Btn_X" || btn.name == "Btn_BG")
			{
				ParentPanel.GetMediator<UiMenuMediator>().ActiveChangeSkinPanel(false);
				// Only the close paths dispatch "Skin_Fresh"; confirming closes the panel without
				// it.
				EventControl.Dispatch(this, "Skin_Fresh");
			}

            if (btn.name == "Btn_Video")
            {
                AdsManager.Instance.ShowAds(AdsManager.Instance.getSkinAds);
            }
		}

        void AdsDone(string name)
        {
            if (name == "mingripifu")
            {
                // Grants skin 8, the same id the scroll callback treats as ad-unlockable.
                HoleDataMgr.UserData.UpdateSkin(8, true);

                ((UiMenuPanel)ParentPanel).isClickSkin = false;
                ((UiMenuPanel)ParentPanel).IsExistNewSkin();
                UpdateSkinUnlock();
                BtnSure.gameObject.SetActive(true);
                BtnVideo.gameObject.SetActive(false);
                TrGreyImage.gameObject.SetActive(false);
            }
        }
		public override void Show()
		{
			base.Show();
			// Ownership may have changed while the panel was hidden, so colours are refreshed and
			// the tips are re-checked for the item already centred.
			UpdateSkinUnlock();
			SetTips(TrCurMiddleItem);
		}

		private void LoadSkinsByConfig()
		{
			// Keys are read as the strings "0" to Count-1. For Count 10 that is "0" to "9", and
			// any other key is never loaded. Each item is named by column 0, which later code
			// parses back as the skin id.
			for (int i = 0; i < ConfigMgr.SkinConfig.Count; ++i)
			{
				if (ConfigMgr.SkinConfig.ContainsKey(i.ToString()))
				{
					string id = ConfigMgr.SkinConfig[i.ToString()][0];
					GameObject go = TrContent.gameObject.CreateLocalChild(Resources.Load<GameObject>("UI/UiMenu/SkinItem"));
					go.name = id;
                    // Ids 7 and up take a sprite from the prefab named in column 7 and hide Block.
                    // Lower ids are tinted from column 2, and UpdateSkinUnlock never recolours
                    // them.
                    if (int.Parse(id) >= 7)
                    {
                        GameObject prefab = Resources.Load<GameObject>("Prefabs/UiSkins/"+ ConfigMgr.SkinConfig[i.ToString()][7]);
                        Image im = go.GetImageByName("HoleColorImage");
                        im.sprite = prefab.GetComponent<Image>().sprite;
                        im.SetNativeSize();
                        go.transform.GetChildByName("Block").gameObject.SetActive(false);
                    }
                    else {
                        go.GetImageByName("HoleColorImage").color = ConfigMgr.SkinConfig[i.ToString()][2].ConvertToColor();
                    }
					go.transform.localScale = Vector3.one * 0.8f;
				}
			}
		}

		private void UpdateSkinUnlock()
		{
			for (int i = 0; i < TrContent.childCount; ++i)
			{
				Transform tr = TrContent.GetChild(i);
				int id = int.Parse(tr.name);
                if (id < 7) continue;
				// Owned skins turn white and others lockColor; the scroll callback infers lock
				// state from this colour.
				tr.GetImageByName("HoleColorImage").color = HoleDataMgr.UserData.GetSkin(id) != null ? Color.white : lockColor;
			}
		}

		private void ListenToScrollStopCallback()
		{
			TrContent.anchoredPosition3D = new Vector3(TrContent.sizeDelta.x / 2, -122, 0);
			// Runs when scrolling stops on an item, and that item becomes the current one.
			ScrollRect.StopScrollCallback = (obj) =>
			{
				ShowDuiImage(obj.transform);
				TrCurMiddleItem = obj.transform;
				TrGreyImage.gameObject.SetActive(obj.transform.GetImageByName("HoleColorImage").color == lockColor);
                BtnSure.gameObject.SetActive(true);
                BtnVideo.gameObject.SetActive(false);
                // Confirm is shown and video hidden by default. Only item "8", when the ad button
                // is allowed, swaps them by lock state, so a locked 8 shows only the video button.
                if (AdsManager.Instance.CanShowGetSkinBtn)
                {
                    if (obj.transform.name == "8")
                    {
                        BtnSure.gameObject.SetActive(TrCurMiddleItem.GetImageByName("HoleColorImage").color != lockColor);
                        BtnVideo.gameObject.SetActive(TrCurMiddleItem.GetImageByName("HoleColorImage").color == lockColor);
                    }
                }
				SetTips(obj.transform);
			};
		}



		private void ShowDuiImage(Transform tr)
		{
			// Clears the marker on every item before showing it on tr, so exactly one item is
			// marked; every item needs a DuiImage child.
			for (int i = 0; i < TrContent.childCount; ++i)
			{
				Transform tf = TrContent.GetChild(i);
				tf.Find("DuiImage").gameObject.SetActive(false);
			}

			tr.Find("DuiImage").gameObject.SetActive(true);
		}

		private void SetTips(Transform trItem)
		{
			// Column 3 decides: non-empty shows the tips panel for the item, empty hides it. Items
			// without a config entry leave the panel unchanged.
			if (!ConfigMgr.SkinConfig.ContainsKey(trItem.name)) return;

			string[] str = ConfigMgr.SkinConfig[trItem.name];

			if (!string.IsNullOrEmpty(str[3]))
			{
				_skinTipsPanel.ShowSkinTips(trItem, trItem.name);
			}
			else
			{
				_skinTipsPanel.Hide();
			}
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			EventControl.RemoveListener(this);
		}
    }
}
