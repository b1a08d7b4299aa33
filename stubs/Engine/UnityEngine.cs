// Stand-in for the Unity engine's scripting API (objects, scene, lifecycle, resources, maths): only the
// members this project calls, doing their work plainly, with no renderer and no input of its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject go = View.Build(original.view);
            go.transform.parent = parent;
            go.Wake(true);
            return go;
        }

        /// <summary>
        /// Unlike Unity, which removes the object at the end of the frame, this stub only detaches
        /// it at once and calls OnDestroy on components that were ever woken; the object lives on.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            obj.transform.parent = null;
            foreach (Component c in obj.Tree().SelectMany(g => g.components).Where(c => c.live != null))
                c.Call("OnDestroy");
        }

        public static void DontDestroyOnLoad(GameObject target) => target.keep = true;
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new();
        internal readonly List<Component> components = new();
        internal string view;
        internal bool keep;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            components.Add(new RectTransform { gameObject = this });
            if (inScene) scene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : scene.Contains(this));
        public Transform transform => (Transform)components[0];

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Wake(value);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Wake(true);
            return c;
        }

        internal IEnumerable<GameObject> Tree() => transform.children.ToArray().SelectMany(t => t.gameObject.Tree()).Prepend(this);

        // Awake once and OnEnable when a component becomes active in the scene, parent before child.
        internal void Wake(bool on)
        {
            foreach (Component c in components.ToArray())
            {
                if (on ? !activeInHierarchy || c.live == true : c.live != true) continue;
                bool first = c.live == null;
                c.live = on;
                if (on && first) c.Call("Awake");
                // Going inactive calls no OnDisable here, unlike Unity.
                if (on && c.live == true) c.Call("OnEnable");
            }
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Wake(on);
        }
    }

    public class Component : Object
    {
        internal bool? live;
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive) =>
            gameObject.Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        internal void Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
            ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: setting it calls no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) Host.routines.Add((this, routine));
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new();
        private Transform parentTransform;
        public Vector3 localScale = Vector3.one;
        public Vector3 localPosition;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                // Setting any parent, null included, takes the object out of the scene list,
                // unlike Unity, where a null parent makes it a scene root.
                GameObject.scene.Remove(gameObject);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector3 anchoredPosition3D;
    }

    public record struct Vector2(float x, float y)
    {
        public float magnitude => MathF.Sqrt(x * x + y * y);
        public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 one => new(1, 1, 1);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    }

    public record struct Color(float r, float g, float b, float a = 1)
    {
        public static Color black => new(0, 0, 0);
        public static Color white => new(1, 1, 1);
    }

    public static class ColorUtility
    {
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            int v = 0;
            // Only #RRGGBB parses here; Unity also accepts #RGB, #RRGGBBAA and colour names.
            bool ok = htmlString.Length == 7 && htmlString[0] == '#' && int.TryParse(htmlString[1..], NumberStyles.HexNumber, null, out v);
            color = ok ? new Color((v >> 16 & 255) / 255f, (v >> 8 & 255) / 255f, (v & 255) / 255f) : Color.black;
            return ok;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
        public static int RoundToInt(float f) => (int)MathF.Round(f);
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 1/60 second, unlike Unity's measured frame time.
        /// </summary>
        public static float deltaTime => 1f / 60;
    }

    public static class Random
    {
        private static readonly System.Random random = new();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Screen
    {
        /// <summary>
        /// Writable fields with fixed start values, unlike Unity's read-only properties of the real
        /// display.
        /// </summary>
        public static int width = 720, height = 1280;
    }

    public enum SystemLanguage { Chinese, English, Unknown }

    public static class Application
    {
        public static SystemLanguage systemLanguage = CultureInfo.CurrentCulture.TwoLetterISOLanguageName switch
        {
            "zh" => SystemLanguage.Chinese,
            "en" => SystemLanguage.English,
            _ => SystemLanguage.Unknown
        };
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BlackHole");
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new() { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object { }

    public static class Resources
    {
        // Resources/<path>.txt beside the program: a TextAsset, or a GameObject built from that view file.
        public static T Load<T>(string path) where T : Object
        {
            // Reads loose text files beside the program instead of Unity's built resources.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (!File.Exists(file)) return null;
            string text = File.ReadAllText(file);
            return (T)(typeof(T) == typeof(TextAsset) ? new TextAsset { text = text } : (Object)View.Build(text));
        }
    }
}
