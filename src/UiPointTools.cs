using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Grows the parent by 8% while pressed and restores the scale saved on press.
/// </summary>
public class UiPointTools : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private float scale = 1f;

    public void OnPointerDown(PointerEventData eventData)
    {
        // The scale is read on press so a parent that already has a scale returns to it, not to 1.
        scale = transform.parent.localScale.x;
        transform.parent.localScale = new Vector3(scale * 1.08f, scale * 1.08f, 1f);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        transform.parent.localScale = new Vector3(scale, scale, 1f);
    }


    void Start()
    {
    }


    void Update()
    {

    }
}
