/*
 * A drag moves the content sideways by each pointer delta. At drag end, the item index nearest the
 * centre is worked out from the content's x offset and stored. The next Update snaps the content
 * to that index and hands the item to StopScrollCallback. middleIndex carries the pending snap
 * between these calls: -1 means nothing is pending, so a new drag cancels a snap that has not run
 * yet, and Update clears it so the callback fires once. A SetIndexCenter call from outside snaps
 * the same way.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BlackHole
{
    /// <summary>
    /// A horizontal list whose items stand cellWidth apart; after a drag the item nearest the centre is
    /// moved into it, and StopScrollCallback gets that item.
    /// </summary>
    public class ScrollRectOnCenter : MonoBehaviour, IDragHandler, IEndDragHandler
    {
        public RectTransform content;
        public float cellWidth;
        public Transform MiddleItem;
        public Action<GameObject> StopScrollCallback;
        private int middleIndex = -1;

        public void SetIndexCenter(int index)
        {
            middleIndex = index;
            MiddleItem = content.GetChild(index);
        }

        public void OnDrag(PointerEventData eventData)
        {
            middleIndex = -1;
            Vector3 position = content.anchoredPosition3D;
            content.anchoredPosition3D = new Vector3(position.x + eventData.delta.x, position.y, position.z);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            // Example: with cellWidth 200 and content x at -430, -(-430)/200 is 2.15, which rounds
            // to 2 and is then clamped to 0..childCount-1.
            SetIndexCenter(Mathf.Clamp(Mathf.RoundToInt(-content.anchoredPosition3D.x / cellWidth), 0, content.childCount - 1));
        }

        void Update()
        {
            if (middleIndex < 0) return;
            Vector3 position = content.anchoredPosition3D;
            content.anchoredPosition3D = new Vector3(-middleIndex * cellWidth, position.y, position.z);
            middleIndex = -1;
            StopScrollCallback?.Invoke(MiddleItem.gameObject);
        }
    }
}
