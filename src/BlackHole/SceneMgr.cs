using SoulEngine;

namespace BlackHole
{
    public class SceneMgr : UnitySingleton<SceneMgr>
    {
        /// <summary>
        /// Saves the user's data.
        /// </summary>
        public void Record() => HoleDataMgr.Save();
    }
}
