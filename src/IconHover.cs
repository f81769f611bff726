/*
 * Fades a tooltip's CanvasGroup in while the pointer is over this UI element and out after it
 * leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class IconHover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [Tooltip("CanvasGroup компонент на тексте (или любом UI-объекте)")]
    public CanvasGroup tooltipGroup;

    [Tooltip("Скорость появления/исчезновения (чем больше, тем быстрее)")]
    public float fadeSpeed = 5f;

    private bool isHovering = false;

    private void Update()
    {
        if (tooltipGroup == null) return;

        float targetAlpha = isHovering ? 1f : 0f;
        // Each frame closes a fraction of the remaining gap, about 8% at fadeSpeed 5 and 60 fps,
        // so alpha approaches the target without landing exactly on it.
        tooltipGroup.alpha = Mathf.Lerp(tooltipGroup.alpha, targetAlpha, Time.deltaTime * fadeSpeed);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        isHovering = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isHovering = false;
    }
}
