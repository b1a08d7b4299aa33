/*
 * Sets the coin text and, when isAnim is true, pops the background from zero scale to full over
 * 0.3 s with an overshooting ease; a tap on any of its buttons destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using SoulEngine.UI;
using DG.Tweening;

namespace BlackHole
{
    /// <summary>
    /// A coin tip; a tap closes it.
    /// </summary>
    public class UiTipsCoinPanel : UiPanel
    {
        public void Init(string text, bool isAnim)
        {
            ((Text)UIComponents["Lab_coin"]).text = text;
            if (isAnim)
            {
                Transform bg = (Transform)UIComponents["Tr_bg"];
                bg.localScale = new Vector3(0, 0, 0);
                bg.DOScale(1, 0.3f).SetEase(Ease.OutBack);
            }
        }

        public override void BtnClick(GameObject btn) => CloseImmediate();
    }
}
