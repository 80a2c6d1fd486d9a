/*
 * Lets a UI item be dragged with the pointer and passes pointer events on to the rest of the game.
 * Unity's EventSystem calls the handler interfaces. Begin-drag and drag move the object under the
 * pointer through SetDraggedPosition. Begin-drag, end-drag, pointer-down and pointer-up each
 * trigger an EvtDispatcher event that carries the event data and this object's ItemCom, fetched
 * once in Awake.
 */
using PririTo;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class DragMe : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler
{
    private RectTransform dragRect;
    private ItemCom itemCom;
    public bool dragOnSurfaces = true;
    private Dictionary<int, GameObject> m_DraggingIcons = new Dictionary<int, GameObject>();
    private Dictionary<int, RectTransform> m_DraggingObj = new Dictionary<int, RectTransform>();
    void Awake()
    {
        itemCom = GetComponent<ItemCom>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // The item is moved before OnStartDrag fires, so listeners already see it at the pointer.
        SetDraggedPosition(eventData);
        EvtDispatcher.Trigger(Events.OnStartDrag, eventData,itemCom);
    }
    public void OnDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
    }
    private void SetDraggedPosition(PointerEventData eventData)
    {
        // With dragOnSurfaces, the drag plane follows the RectTransform under the pointer. Until
        // one has been seen, dragRect is null and the item does not move. Without it, the item's
        // own plane is used.
        if (dragOnSurfaces && eventData.pointerEnter != null && eventData.pointerEnter.transform as RectTransform != null)
            dragRect = eventData.pointerEnter.transform as RectTransform;
        else if (!dragOnSurfaces)
            dragRect = transform as RectTransform;

        // The screen point is projected onto dragRect's plane using the camera that saw the press,
        // and the item is moved there with its rotation cleared. If the projection fails, the item
        // stays put for that event.
        RectTransform rt = GetComponent<RectTransform>();
        Vector3 globalMousePos;
        if (dragRect != null && eventData != null && RectTransformUtility.ScreenPointToWorldPointInRectangle(dragRect, eventData.position, eventData.pressEventCamera, out globalMousePos))
        {
            rt.position = globalMousePos;
            rt.eulerAngles = Vector3.zero;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        EvtDispatcher.Trigger(Events.OnEndDrag, eventData, itemCom);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        EvtDispatcher.Trigger(Events.OnPointerDown, eventData, itemCom);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        EvtDispatcher.Trigger(Events.OnPointerUp, eventData, itemCom);
    }
}
