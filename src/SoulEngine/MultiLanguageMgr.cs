/*
 * Looks up display texts by integer id, loading the Config/Language table into a dictionary on the
 * first call and choosing its Chinese or English column by the system language.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SoulEngine
{
    /// <summary>
    /// Texts by id from Config/Language, in the system's language: Chinese for Chinese, English otherwise.
    /// </summary>
    public static class MultiLanguageMgr
    {
        private static Dictionary<int, LanguageInfo> texts;

        public static LanguageType LType => Application.systemLanguage == SystemLanguage.Chinese ? LanguageType.Chinese : LanguageType.English;

        public static string GetText(int id)
        {
            // Built once; column 0 is parsed as the id, 1 is Chinese, 2 is English, and a repeated
            // id makes ToDictionary throw.
            texts ??= Resources.Load<TextAsset>("Config/Language").ToTable().Values
                .Select(row => new LanguageInfo { id = int.Parse(row[0]), Chinese = row[1], English = row[2] })
                .ToDictionary(info => info.id);
            // An id absent from the table throws KeyNotFoundException.
            return LType == LanguageType.Chinese ? texts[id].Chinese : texts[id].English;
        }
    }
}
