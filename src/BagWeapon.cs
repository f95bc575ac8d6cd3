/*
 * Draggable weapon icon for the bag screen. While IsActive is false, each pointer handler returns
 * at once. Otherwise pointer down records the anchored position, each drag moves the icon by the
 * pointer delta, and pointer up passes the icon's world position and the icon itself to
 * TheGameManager.CheckBag. ReSet puts the icon back at the position recorded at pointer down.
 */
using CommonFramework.Runtime;
using UnityEngine;
using UnityEngine.EventSystems;

public class BagWeapon : BagHandle, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    private RectTransform rectTransform;
    private Vector2 dragStartPosition;
    private bool isDragging = false;

    public bool IsActive;

    public BagWeaponType BagWeaponType;
    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    void Update()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!IsActive)
        {
            return;
        }
        isDragging = true;
        dragStartPosition = rectTransform.anchoredPosition;
    }

    public void OnDrag(PointerEventData eventData)
    { 
        if (!IsActive)
        {
            return;
        }

        if (isDragging)
        {
            rectTransform.anchoredPosition += eventData.delta;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!IsActive)
        {
            return;
        }

        isDragging = false;

        MonoSingleton<TheGameManager>.Instance.CheckBag(rectTransform.position, this);
    }

    public void ReSet()
    {
        rectTransform.anchoredPosition = dragStartPosition;
    }
}
