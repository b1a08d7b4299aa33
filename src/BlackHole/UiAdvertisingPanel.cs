/*
 * Shows a panel that is closed at once in Awake and listens for the ad event named by AdsManager
 * removeAdsAds. Btn_Sure plays that ad, Btn_X and Btn_BG close the panel at once, and AdsDone
 * closes it when the finished ad's name is "qugaunggao".
 */
using UnityEngine;
using UnityEngine.UI;
using SoulEngine;
using SoulEngine.UI;
using DG.Tweening;
using BlackHole;
using UnityEngine.SceneManagement;

namespace BlackHole
{
    public class UiAdvertisingPanel : UiPanel
    {
        protected override void Awake()
        {
            base.Awake();
            Close(false);
            EventControl.AddListener<string, bool>(this, Singleton<AdsManager>.Instance.removeAdsAds, AdsDone);
        }
        public override void BtnClick(GameObject btn)
        {
            base.BtnClick(btn);
            if (btn.name == "Btn_Sure")
            {//去广告
                Singleton<AdsManager>.Instance.ShowAds(Singleton<AdsManager>.Instance.removeAdsAds);
                
            }
            if (btn.name == "Btn_X" || btn.name == "Btn_BG")
            {
                CloseImmediate();
            }
        }
        private void AdsDone(string name, bool state)
        {
            // The state flag is not checked, so a finished ad with this name closes the panel
            // whether or not it succeeded.
            if (name == "qugaunggao")
            {
                CloseImmediate(false);
            }
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            EventControl.RemoveListener(this);
        }

    }
}
