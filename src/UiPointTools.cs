using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Grows the parent by 8% while pressed and restores the scale saved on press.
/// </summary>
public class UiPointTools : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private float scale = 1f;
    private bool pressed;

    public void OnPointerDown(PointerEventData eventData)
    {
        // The scale is read on the first press so a parent that already has a scale returns to it, not to 1.
        if (!pressed) scale = transform.parent.localScale.x;
        pressed = true;
        transform.parent.localScale = new Vector3(scale * 1.08f, scale * 1.08f, 1f);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pressed = false;
        transform.parent.localScale = new Vector3(scale, scale, 1f);
    }


    void Start()
    {
    }


    void Update()
    {

    }
}
