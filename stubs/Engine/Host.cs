// Not Unity's: what the Unity player and editor do around the scripts, for the example host and the tests.
// Runs frames, sends taps and drags to an active object by name, prints the active tree, and builds
// objects from view files (the plainest form of a prefab).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new();

        public static void Reset()
        {
            foreach (GameObject root in GameObject.scene.ToArray()) Object.Destroy(root);
            routines.Clear();
            Tweener.running.Clear();
        }

        // Start before the first Update, Update, then coroutines and tweens, each frame.
        public static void Frames(int count)
        {
            // Unity's player also runs FixedUpdate and LateUpdate; this loop calls only Start
            // (once) and Update on components of active objects, then steps coroutines and tweens.
            for (int i = 0; i < count; i++)
            {
                foreach (Component c in Active().SelectMany(g => g.components).ToList())
                {
                    if (c.live != true) continue;
                    if (!c.started) c.Call("Start");
                    c.started = true;
                    c.Call("Update");
                }
                foreach (var r in routines.ToArray())
                    if (!r.owner.gameObject.activeInHierarchy || !r.routine.MoveNext()) routines.Remove(r);
                Tweener.Step();
            }
        }

        // The last active match in tree order, which is the topmost on the screen.
        public static GameObject Find(string name) =>
            Active().LastOrDefault(g => g.name == name) ?? throw new ArgumentException("no active object named " + name);

        public static void Press(string name) => Send<IPointerDownHandler>(Find(name), h => h.OnPointerDown(new PointerEventData()));
        public static void Release(string name) => Send<IPointerUpHandler>(Find(name), h => h.OnPointerUp(new PointerEventData()));

        public static void Tap(string name)
        {
            Press(name);
            Release(name);
            Button button = Find(name).GetComponent<Button>();
            // Unity's event system sends the press and release up through the parents and fires
            // onClick only for an active, interactable Button. Here the events go only to the
            // found object's own components, and an enabled Button is enough.
            if (button != null && button.enabled) button.onClick.Invoke();
        }

        public static void Drag(string name, float dx, float dy)
        {
            GameObject go = Find(name);
            var e = new PointerEventData { delta = new Vector2(dx, dy) };
            Send<IBeginDragHandler>(go, h => h.OnBeginDrag(e));
            Send<IDragHandler>(go, h => h.OnDrag(e));
            // A drag here is one OnDrag carrying the whole delta, then one frame, then OnEndDrag.
            // In Unity, OnDrag comes for each frame the pointer moves, and OnBeginDrag only after
            // the pointer passes a drag threshold.
            Frames(1);
            Send<IEndDragHandler>(go, h => h.OnEndDrag(e));
        }

        public static string Print(string name = null)
        {
            var text = new StringBuilder(name == null ? $"scene: {SceneManager.GetActiveScene().name}\n" : "");
            foreach (GameObject go in name == null ? GameObject.scene.ToArray() : new[] { Find(name) }) Print(go, 0, text);
            return text.ToString();
        }

        private static void Print(GameObject go, int depth, StringBuilder text)
        {
            if (!go.activeSelf) return;
            text.Append(' ', depth * 2).Append(go.name);
            foreach (Component c in go.components)
            {
                if (c is Text label) text.Append($" \"{label.text}\"");
                else if (c is Graphic g && g.color != Color.white)
                    text.Append($" #{(int)MathF.Round(g.color.r * 255):X2}{(int)MathF.Round(g.color.g * 255):X2}{(int)MathF.Round(g.color.b * 255):X2}");
            }
            float scale = go.transform.localScale.x;
            if (scale != 1) text.Append(" x" + scale.ToString("0.##", CultureInfo.InvariantCulture));
            text.Append('\n');
            foreach (Transform child in go.transform.children) Print(child.gameObject, depth + 1, text);
        }

        private static IEnumerable<GameObject> Active() => GameObject.scene.ToArray().SelectMany(g => g.Tree()).Where(g => g.activeInHierarchy);

        private static void Send<T>(GameObject go, Action<T> call)
        {
            foreach (T handler in go.components.OfType<T>().ToArray()) call(handler);
        }
    }

    // A view file: one object a line, two spaces a level, "Name Type field=value Type ...". A value is a
    // number, a word, "text", x,y, #RRGGBB, a sprite name, or a path from the root ("." is the root), "|" between array items.
    internal static class View
    {
        private static Type[] componentTypes;

        public static GameObject Build(string text)
        {
            var objects = new List<GameObject>();
            var values = new List<(Component component, string member, string value)>();
            foreach (string line in text.Split('\n').Where(l => l.Trim().Length > 0))
            {
                int depth = (line.Length - line.TrimStart().Length) / 2;
                string[] words = Regex.Matches(line, "\\S+=\"[^\"]*\"|\\S+").Select(m => m.Value).ToArray();
                var go = new GameObject(words[0], false);
                if (depth > 0) go.transform.parent = objects[depth - 1].transform;
                objects.RemoveRange(depth, objects.Count - depth);
                objects.Add(go);
                Component component = go.transform;
                foreach (string word in words.Skip(1))
                {
                    int eq = word.IndexOf('=');
                    if (eq > 0) values.Add((component, word[..eq], word[(eq + 1)..]));
                    else
                    {
                        Type type = TypeNamed(word);
                        component = go.GetComponent(type) ?? go.AddComponent(type);
                    }
                }
            }
            foreach (var (component, member, value) in values)
            {
                var field = component.GetType().GetField(member);
                var property = component.GetType().GetProperty(member);
                object parsed = Parse(field?.FieldType ?? property.PropertyType, value, objects[0]);
                if (field != null) field.SetValue(component, parsed);
                else property.SetValue(component, parsed);
            }
            objects[0].view = text;
            return objects[0];
        }

        private static object Parse(Type type, string value, GameObject root)
        {
            if (type == typeof(string)) return value.Trim('"');
            if (type == typeof(Sprite)) return new Sprite { name = value };
            if (type == typeof(Vector2))
            {
                float[] xy = value.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                return new Vector2(xy[0], xy[1]);
            }
            if (type == typeof(Color))
            {
                ColorUtility.TryParseHtmlString(value, out Color color);
                return color;
            }
            if (type.IsArray)
            {
                string[] items = value.Split('|');
                var array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(Parse(type.GetElementType(), items[i], root), i);
                return array;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                GameObject go = value == "." ? root : root.transform.Find(value).gameObject;
                return type == typeof(GameObject) ? go : go.GetComponent(type);
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        // A component type by class name, from the engine or from an assembly built against it.
        private static Type TypeNamed(string name)
        {
            string engine = typeof(View).Assembly.GetName().Name;
            componentTypes ??= AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a == typeof(View).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == engine))
                .SelectMany(a => a.GetTypes()).Where(t => typeof(Component).IsAssignableFrom(t)).ToArray();
            return componentTypes.FirstOrDefault(t => t.Name == name) ?? throw new ArgumentException("no component type " + name);
        }
    }
}
