/*
 * Runs a purchase panel for one product. Awake caches its widgets from UIComponents, sets the
 * localized button text, shows the Chinese or English art block to match the current language, and
 * subscribes to "Pay" results. Btn_Buy starts an SDK payment for "hole0002". A successful result
 * for that product grants the reward, calls Record, shows a tip and broadcasts "Skin_Unlock" and
 * "CoinUpdate". OnDestroy removes every listener registered with this panel as owner.
 */
using UnityEngine;
using UnityEngine.UI;
using SoulEngine;
using SoulEngine.UI;
using BlackHole;
using DG.Tweening;

namespace BlackHole
{
    public class UiActiveBuyPanel : UiPanel
    {
        public UnityEngine.UI.Text Lab_sure;
        public Transform Tr_bg;
        public GameObject Obj_cn;
        public GameObject Obj_en;
        protected override void Awake()
        {
            base.Awake();

            Tr_bg = (Transform)UIComponents["Tr_bg"];
            Lab_sure = (UnityEngine.UI.Text)UIComponents["Lab_sure"];
            Obj_cn = (GameObject)UIComponents["Obj_cn"];
            Obj_en = (GameObject)UIComponents["Obj_en"];
            Lab_sure.text= MultiLanguageMgr.GetText(70017);
            Obj_cn.SetActive(MultiLanguageMgr.LType == LanguageType.Chinese);
            Obj_en.SetActive(MultiLanguageMgr.LType == LanguageType.English);
            EventControl.AddListener<bool, string>(this, "Pay", BuyCoin_Callback);
        }

        public override void Show()
        {
            base.Show();
            // The scale is reset to zero on every Show, so the 0.3 second DOScale to 1 always
            // grows the background from nothing.
            Tr_bg.localScale = new Vector3(0, 0, 0);
            Tr_bg.DOScale(1, 0.3f).SetEase(Ease.OutExpo);
        }

        public override void BtnClick(GameObject btn)
        {
            base.BtnClick(btn);
            if (btn.name == "Btn_Close"|| btn.name == "Btn_Bg0")
            {
                EventControl.Dispatch(this, "CoinAnim");
                this.Hide();
            }
            if (btn.name == "Btn_Buy")
            {
            
                string productStr = MultiLanguageMgr.GetText(70018);
                SDKManager.Instance.Pay("hole0002", "特惠金币", productStr,string.Empty);
            }
        }
        private void BuyCoin_Callback(bool isSuccess, string text)
        {
            Log.Debug("买金币："+ text);
            // Every "Pay" event reaches this callback, so results for other product ids, and
            // failures, change nothing.
            if (isSuccess && text=="hole0002")
            {
                // The flag, the coins and skin 22 are set before SceneMgr Record is called, so
                // that call sees all three changes.
                HoleDataMgr.UserData.buyCoin = 1;
                HoleDataMgr.UserData.CurCoin += 1500;

                HoleDataMgr.UserData.UpdateSkin(22, true);

                SoulEngine.UnitySingleton<SceneMgr>.Instance.Record();
           
                PanelRoot.TipsPanel.NewChildPanel<UiTipsCoinPanel>("UI/UiTips/UiTipsCoinPanel", LoadType.Resources).Init("+1500", false);
                EventControl.Dispatch<int>(this,"Skin_Unlock", 22);
                EventControl.Dispatch(this, "CoinUpdate");
                CloseImmediate(true);
            }
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            EventControl.RemoveListener(this);
        }
    }
}
