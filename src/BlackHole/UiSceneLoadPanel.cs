using System;
using UnityEngine.SceneManagement;
using SoulEngine.UI;

namespace BlackHole
{
    /// <summary>
    /// Shown while CommonData.SceneName loads; once it is the active scene, calls back and closes.
    /// </summary>
    public class UiSceneLoadPanel : UiPanel
    {
        private Action callback;

        public void Set(Action callback) => this.callback = callback;

        void Update()
        {
            if (callback != null && SceneManager.GetActiveScene().name == CommonData.SceneName)
            {
                callback();
                CloseImmediate();
            }
        }
    }
}
