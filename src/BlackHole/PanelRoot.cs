using UnityEngine;
using SoulEngine.UI;

namespace BlackHole
{
    /// <summary>
    /// The start object: makes the window and tips layers, kept across scenes, and opens the menu.
    /// </summary>
    public class PanelRoot : MonoBehaviour
    {
        public static UiPanel WinPanel;
        public static UiPanel TipsPanel;

        void Awake()
        {
            DontDestroyOnLoad(gameObject);
            WinPanel = NewLayer("WinPanel");
            TipsPanel = NewLayer("TipsPanel");
            WinPanel.NewChildPanel<UiMenuPanel>("UI/UiMenu/UiMenuPanel", LoadType.Resources);
        }

        private UiPanel NewLayer(string name)
        {
            GameObject layer = new GameObject(name);
            layer.transform.parent = transform;
            return layer.AddComponent<UiPanel>();
        }
    }
}
