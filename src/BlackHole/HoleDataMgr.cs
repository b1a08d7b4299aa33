using System.IO;
using UnityEngine;

namespace BlackHole
{
    /// <summary>
    /// The user's data, read from persistentDataPath on first use, or new when there is no save yet.
    /// </summary>
    public static class HoleDataMgr
    {
        private static UserData userData;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "UserData.json");

        public static UserData UserData
        {
            get => userData ??= File.Exists(FilePath) ? JsonUtility.FromJson<UserData>(File.ReadAllText(FilePath)) : new UserData();
            set => userData = value;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonUtility.ToJson(UserData));
        }
    }
}
