using System.Collections.Generic;
using UnityEngine;
using SoulEngine;

namespace BlackHole
{
    /// <summary>
    /// Config tables, rows keyed by their id in column 0.
    /// </summary>
    public static class ConfigMgr
    {
        public static readonly Dictionary<string, string[]> SkinConfig = Resources.Load<TextAsset>("Config/SkinConfig").ToTable();
        public static readonly Dictionary<string, string[]> ScenesConfig = Resources.Load<TextAsset>("Config/ScenesConfig").ToTable();
    }
}
