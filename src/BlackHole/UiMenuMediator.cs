using UnityEngine;
using SoulEngine.UI;

namespace BlackHole
{
    /// <summary>
    /// Shows or hides the menu's child panels, making each from its view in UI/UiMenu the first time.
    /// </summary>
    public class UiMenuMediator : MonoBehaviour
    {
        public void ActiveChangeSkinPanel(bool active) => Active<UiChangSkinPanel>(active);

        public void ActiveReceiveSkinPanel(bool active) => Active<UiReceiveSkinPanel>(active);

        public void Active<T>(bool active) where T : UiPanel
        {
            UiPanel menu = GetComponent<UiPanel>();
            T panel = menu.GetChildPanel<T>() ?? menu.NewChildPanel<T>("UI/UiMenu/" + typeof(T).Name, LoadType.Resources);
            if (active) panel.Show();
            else panel.Hide();
        }
    }
}
