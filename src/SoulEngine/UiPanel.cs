/*
 * Base class for UI panels. Awake scans this object and every descendant, inactive ones included,
 * and registers each one whose name starts with a known prefix under its full name. It also wires
 * each Button found to BtnClick, which subclasses override; subclasses must call base.Awake before
 * they read UIComponents. Child panels are instantiated from Resources under this transform, and a
 * destroyed panel drops the event listeners it owned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SoulEngine.UI
{
    public enum LoadType { Resources }

    /// <summary>
    /// A panel of the UI: finds its parts by name prefix, hands its buttons' taps to BtnClick, and opens
    /// child panels from views.
    /// </summary>
    public class UiPanel : MonoBehaviour
    {
        protected Dictionary<string, Object> UIComponents = new Dictionary<string, Object>();

        public UiPanel ParentPanel => transform.parent.GetComponent<UiPanel>();

        protected virtual void Awake()
        {
            foreach (Transform tr in GetComponentsInChildren<Transform>(true))
            {
                // The prefix is the name up to and including the first underscore: "Btn_Skin"
                // gives "Btn_". A name with no underscore gives "", and it is skipped, as is an
                // object lacking the component its prefix names.
                Object component = tr.name.Substring(0, tr.name.IndexOf('_') + 1) switch
                {
                    "Tr_" => tr,
                    "Lab_" => tr.GetComponent<Text>(),
                    "Obj_" => tr.gameObject,
                    "Btn_" => tr.GetComponent<Button>(),
                    "Img_" => tr.GetComponent<Image>(),
                    "RawImg_" => tr.GetComponent<RawImage>(),
                    _ => null
                };
                if (component == null) continue;
                // A later object with the same name overwrites the earlier entry.
                UIComponents[tr.name] = component;
                // button is a fresh variable on each pass, so each listener reports its own
                // object.
                if (component is Button button) button.onClick.AddListener(() => BtnClick(button.gameObject));
            }
        }

        public virtual void BtnClick(GameObject btn) { }

        public virtual void Show() => gameObject.SetActive(true);

        public virtual void Hide() => gameObject.SetActive(false);

        public void Close(bool destroy)
        {
            Hide();
            if (destroy) Destroy(gameObject);
        }

        /// <summary>
        /// CloseImmediate destroys the panel by default, whereas Close must be told whether to
        /// destroy it.
        /// </summary>
        public void CloseImmediate(bool destroy = true) => Close(destroy);

        public T NewChildPanel<T>(string path, LoadType type) where T : UiPanel =>
            Instantiate(Resources.Load<GameObject>(path), transform).GetComponent<T>();

        /// <summary>
        /// Only direct children are checked, and the first one with a T component wins; the result
        /// is null when none has one.
        /// </summary>
        public T GetChildPanel<T>() where T : UiPanel
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                T panel = transform.GetChild(i).GetComponent<T>();
                if (panel != null) return panel;
            }
            return null;
        }

        public T GetMediator<T>() => GetComponent<T>();

        protected virtual void OnDestroy() => EventControl.RemoveListener(this);
    }
}
