/*
 * The menu panel takes its background and block images from the parts found by name, opens the
 * advertising panel as its child, and sets the new-skin marker. Taps are routed by button name to
 * the menu's mediator, which shows its child panels. The map button instead hides this menu and
 * shows a maps panel on the window layer, making that panel first if it is absent.
 */
using UnityEngine;
using UnityEngine.UI;
using SoulEngine.UI;

namespace BlackHole
{
    public class UiMenuPanel : UiPanel
    {
        public RawImage RawImg_bg1;
        public RawImage RawImg_bg2;
        public Image Img_BlockImg;
        public Image Img_BlockImg2;
        /// <summary>
        /// Set when the skin button is tapped, which hides the new-skin marker.
        /// </summary>
        public bool isClickSkin;

        protected override void Awake()
        {
            // base.Awake has to run first because it fills UIComponents by name; until then each
            // cast below fails on a missing key.
            base.Awake();
            RawImg_bg1 = (RawImage)UIComponents["RawImg_bg1"];
            RawImg_bg2 = (RawImage)UIComponents["RawImg_bg2"];
            Img_BlockImg = (Image)UIComponents["Img_BlockImg"];
            Img_BlockImg2 = (Image)UIComponents["Img_BlockImg2"];
            NewChildPanel<UiAdvertisingPanel>("UI/UiMenu/UiAdvertisingPanel", LoadType.Resources);
            IsExistNewSkin();
        }

        public override void BtnClick(GameObject btn)
        {
            base.BtnClick(btn);
            UiMenuMediator mediator = GetMediator<UiMenuMediator>();
            if (btn.name == "Btn_Skin")
            {
                isClickSkin = true;
                // isClickSkin is set before this call, so the marker is switched off.
                IsExistNewSkin();
                mediator.ActiveChangeSkinPanel(true);
            }
            if (btn.name == "Btn_ReceiveSkin")
            {
                mediator.ActiveReceiveSkinPanel(true);
            }
            if (btn.name == "Btn_ActiveBuy")
            {
                mediator.Active<UiActiveBuyPanel>(true);
            }
            if (btn.name == "Btn_NoAds")
            {
                mediator.Active<UiAdvertisingPanel>(true);
            }
            if (btn.name == "Btn_Map")
            {
                Hide();
                // The maps panel lives under WinPanel, not under this menu, so hiding the menu
                // leaves it visible; an existing one is reused rather than made again.
                UiMapsPanel maps = PanelRoot.WinPanel.GetChildPanel<UiMapsPanel>();
                (maps ?? PanelRoot.WinPanel.NewChildPanel<UiMapsPanel>("UI/UiMenu/UiMapsPanel", LoadType.Resources)).Show();
            }
        }

        /// <summary>
        /// The marker shows only while the skin button has not been tapped on this panel and at
        /// least one owned skin is flagged new.
        /// </summary>
        public void IsExistNewSkin()
        {
            ((GameObject)UIComponents["Obj_NewSkin"]).SetActive(!isClickSkin && HoleDataMgr.UserData.Skins.Exists(skin => skin.isNew));
        }
    }
}
