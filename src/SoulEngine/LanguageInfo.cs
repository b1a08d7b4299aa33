/*
 * Serializable text entry pairing an integer id with its Chinese and English strings.
 */
using UnityEngine;
namespace SoulEngine
{
    [System.Serializable]
    public class LanguageInfo
    {
        public int id;
        public string Chinese;
        public string English;
    }
}
