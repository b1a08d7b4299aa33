using UnityEngine;
using UnityEngine.UI;
using SoulEngine;
using SoulEngine.UI;

namespace BlackHole
{
    public class UiSkinTipsPanel : UiPanel
    {
        /// <summary>
        /// Shows the tip of skin id, whose SkinConfig column 3 is a language text id.
        /// </summary>
        public void ShowSkinTips(Transform item, string id)
        {
            Show();
            ((Text)UIComponents["Lab_tips"]).text = MultiLanguageMgr.GetText(int.Parse(ConfigMgr.SkinConfig[id][3]));
        }
    }
}
