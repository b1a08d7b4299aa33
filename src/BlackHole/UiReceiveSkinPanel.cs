/*
 * Offers a rewarded ad for a skin. The video button starts the ad, and when "AdsDone" reports
 * "mingripifu" the panel closes and the parent menu re-checks for new skins. The close buttons
 * only hide it.
 */
using UnityEngine;
using SoulEngine;
using SoulEngine.UI;

namespace BlackHole
{
    public class UiReceiveSkinPanel : UiPanel
    {
        protected override void Awake()
        {
            base.Awake();
            // Removed again in OnDestroy.
            EventControl.AddListener<string>(this, "AdsDone", AdsDone);
        }

        public override void BtnClick(GameObject btn)
        {
            base.BtnClick(btn);
            if (btn.name == "Btn_X" || btn.name == "Btn_BG")
            {
                ParentPanel.GetMediator<UiMenuMediator>().ActiveReceiveSkinPanel(false);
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
                // This handler grants no skin itself; it only closes the panel and updates the
                // parent menu's flags.
                ParentPanel.GetMediator<UiMenuMediator>().ActiveReceiveSkinPanel(false);

                ((UiMenuPanel)ParentPanel).isClickSkin = false;
                ((UiMenuPanel)ParentPanel).IsExistNewSkin();
            }
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            EventControl.RemoveListener(this);
        }
    }
}
