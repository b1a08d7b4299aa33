/*
 * Helpers that find UI parts by object name and turn config text into tables. The name lookup
 * walks the children in order and searches each child's subtree before moving to the next sibling.
 * The Image, Text and Button shortcuts build on that lookup and read the component from the first
 * match, so a name that is not found gives null there and the shortcut then throws.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace SoulEngine
{
    public static class Extensions
    {
        /// <summary>
        /// The first descendant with that name, depth first, inactive ones included.
        /// </summary>
        public static Transform GetChildByName(this Transform tr, string name)
        {
            for (int i = 0; i < tr.childCount; i++)
            {
                Transform child = tr.GetChild(i);
                // A child that matches is returned before its own subtree is searched. Example:
                // with children A (which holds a B) and B, the B under A is found first.
                Transform found = child.name == name ? child : child.GetChildByName(name);
                if (found != null) return found;
            }
            return null;
        }

        public static GameObject GetChildByName(this GameObject go, string name) => go.transform.GetChildByName(name)?.gameObject;
        /// <summary>
        /// A missing name makes GetChildByName return null, and the GetComponent call on it then
        /// throws NullReferenceException.
        /// </summary>
        public static Image GetImageByName(this Transform tr, string name) => tr.GetChildByName(name).GetComponent<Image>();
        public static Image GetImageByName(this GameObject go, string name) => go.transform.GetImageByName(name);
        public static Text GetTextByName(this GameObject go, string name) => go.GetChildByName(name).GetComponent<Text>();
        public static Button GetButtonByName(this GameObject go, string name) => go.GetChildByName(name).GetComponent<Button>();
        public static GameObject CreateLocalChild(this GameObject parent, GameObject prefab) => Object.Instantiate(prefab, parent.transform);

        /// <summary>
        /// The success flag of TryParseHtmlString is discarded, so a bad string returns whatever
        /// colour that call left in its out value.
        /// </summary>
        public static Color ConvertToColor(this string html)
        {
            ColorUtility.TryParseHtmlString(html, out Color color);
            return color;
        }

        /// <summary>
        /// Comma-separated rows, one a line, keyed by their first column.
        /// </summary>
        public static Dictionary<string, string[]> ToTable(this TextAsset asset) =>
            asset.text.Split('\n').Select(line => line.TrimEnd('\r')).Where(line => line.Length > 0)
                .Select(line => line.Split(',')).ToDictionary(row => row[0]);
    }
}
