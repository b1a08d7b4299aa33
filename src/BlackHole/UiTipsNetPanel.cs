using UnityEngine;
using UnityEngine.UI;
using SoulEngine;
using SoulEngine.UI;

namespace BlackHole
{
    /// <summary>
    /// Says that the network (so the ad) is not ready; a tap closes it.
    /// </summary>
    public class UiTipsNetPanel : UiPanel
    {
        protected override void Awake()
        {
            base.Awake();
            ((Text)UIComponents["Lab_tips"]).text = MultiLanguageMgr.GetText(10009);
        }

        public override void BtnClick(GameObject btn) => CloseImmediate();
    }
}
