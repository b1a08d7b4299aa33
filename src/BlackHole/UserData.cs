/*
 * The user's saved state (skins, maps, scores, coins and counters) kept as a serializable record
 * that HoleDataMgr writes and reads as JSON.
 */
using System;
using System.Collections.Generic;

namespace BlackHole
{
    [Serializable]
    public class SkinData
    {
        public int id;
        public bool isNew;
    }

    [Serializable]
    public class UserData
    {
        public int CurSkin;
        public List<SkinData> Skins = new List<SkinData>();
        public int CurMapId;
        public int tryMapId;
        /// <summary>
        /// Map 0 is owned from the start.
        /// </summary>
        public List<int> CityList = new List<int> { 0 };
        public int[] MaxScore = new int[6];
        public int[] MaxProgress = new int[6];
        public int GameModel = 1;
        public int Level;
        public int CurCoin;
        public int buyCoin;
        public int RemoveAds;
        public int LoignCount;
        public int PlayGameCount;
        public int WatchAdsCount;
        public int FirstClaModel;
        public int FinishSingleModel;

        public UserData()
        {
            // A new record owns skins 0 to 6, none of them marked new.
            for (int id = 0; id < 7; id++) UpdateSkin(id, false);
        }

        /// <summary>
        /// Owns the skin, marked new or not.
        /// </summary>
        public void UpdateSkin(int id, bool isNew)
        {
            SkinData skin = GetSkin(id);
            // A skin is added only when its id is absent, so ids stay unique; a skin already owned
            // just has its flag overwritten.
            if (skin == null) Skins.Add(skin = new SkinData { id = id });
            skin.isNew = isNew;
        }

        public SkinData GetSkin(int id) => Skins.Find(skin => skin.id == id);

        public void AddCity(int id, bool isRecord = false)
        {
            // A duplicate id is ignored, so the list keeps one entry per map.
            if (!CityList.Contains(id)) CityList.Add(id);
        }

        public bool IsBuyCity(int id) => CityList.Contains(id);
        /// <summary>
        /// MaxScore and MaxProgress have six slots, so ids 0 to 5 are valid; any other id throws
        /// IndexOutOfRangeException.
        /// </summary>
        public int GetMaxScore(int id) => MaxScore[id];
        public int GetMaxProgress(int id) => MaxProgress[id];
    }
}
