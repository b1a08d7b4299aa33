// Stand-in for Unity's UI, event system and scene manager: the components and calls this project uses,
// holding their state for the host to tap, drag and print.
using System;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        // The blank sprites have no size to take.
        public void SetNativeSize() { }
    }

    public class RawImage : Graphic { }

    public class Button : Behaviour
    {
        public readonly Events.UnityEvent onClick = new();
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 spacing;
    }

    public class ScrollRect : Behaviour, IDragHandler
    {
        public RectTransform content;
        public Vector2 velocity;
        public float verticalNormalizedPosition = 1;

        public void OnDrag(PointerEventData eventData) => verticalNormalizedPosition -= eventData.delta.y / content.sizeDelta.y;
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private Action calls;
        public void AddListener(Action call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static string active;

        public static Scene GetActiveScene() => new() { name = active };

        // Scenes have no content here: loading one unloads the objects not kept by DontDestroyOnLoad.
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject root in GameObject.scene.Where(g => !g.keep).ToArray()) Object.Destroy(root);
            active = sceneName;
        }
    }
}
