/*
 * Records the map to try in the user's data, then shows the panel.
 */
using SoulEngine.UI;

namespace BlackHole
{
    public class UiTryPlayMapPanel : UiPanel
    {
        public void ShowTryPlayMap(int id)
        {
            HoleDataMgr.UserData.tryMapId = id;
            Show();
        }
    }
}
