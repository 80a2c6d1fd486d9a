/*
 * Forwards UGUI pointer events on this object to public parameterless delegates, dropping the
 * PointerEventData, so other code can react to clicks, presses and hover. Unset delegates are
 * skipped. The events arrive only when the EventSystem's raycaster hits this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UGUIEventTriggerCom : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
{
    public System.Action onPointerDown;
    public System.Action onPointerClick;
    public System.Action onPointerEnter;
    public System.Action onPointerExit;
    public System.Action onPointerUp;

    #region IPointerClickHandler 实现

    public void OnPointerClick(PointerEventData d)
    {
        if (onPointerClick != null){ onPointerClick(); }
    }
    public void OnPointerDown(PointerEventData d)
    {
        if (onPointerDown != null) { onPointerDown(); }
    }
    public void OnPointerEnter(PointerEventData d)
    {
        if (onPointerEnter != null) { onPointerEnter(); }
    }
    public void OnPointerExit(PointerEventData d)
    {
        if (onPointerExit != null) { onPointerExit(); }        
    }

    public void OnPointerUp(PointerEventData d)
    {
        if (onPointerUp != null) { onPointerUp(); }
    }

    #endregion
}
