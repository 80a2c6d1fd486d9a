/*
 * Re-sends the pointer and drag events this component receives to one assigned GameObject, target,
 * so a touch on this overlay also reaches the control beneath it. Each handler stores the running
 * event in currentEventType and then calls PassEvent. PassEvent raycasts all UI at the pointer and
 * runs the handler on target, but only when target is among the hits. A begin-drag that hits
 * target records it in onDragObj, later drag events go to onDragObj without checking the hits, and
 * end-drag clears it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UIExtensions;

/// <summary>
/// 点击事件穿透工具，点击屏幕，不仅触发拖拽屏幕的事件，还触发按钮的点击事件
///  添加该组件后，需要在代码中进行赋值（该组件拥有者的子节点）
/// </summary>
public class EventPermeate : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    [HideInInspector]
    //击穿点位置
    public GameObject target;
    /// <summary>
    /// Object captured at begin-drag. It is non-null only between a begin-drag that hit target and
    /// the next end-drag.
    /// </summary>
    private GameObject onDragObj;

    private enum EventType
    {
        None,
        OnPointerDown,
        OnPointerUp,
        OnPointerClick,
        OnBeginDrag,
        OnDrag,
        OnEndDrag
    }

    //当前执行的事件
    private EventType currentEventType = EventType.None;

    #region 委托事件

    /// <summary>
    /// 当鼠标按下或手指按下时，需要执行的操作
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        currentEventType = EventType.OnPointerDown;
        PassEvent<IPointerDownHandler>(eventData, ExecuteEvents.pointerDownHandler);
    }

    /// <summary>
    /// 当鼠标抬起或手指抬起时，需要执行的操作
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        currentEventType = EventType.OnPointerUp;
        PassEvent<IPointerUpHandler>(eventData, ExecuteEvents.pointerUpHandler);
    }

    /// <summary>
    /// 当鼠标点击事件、或手指点击事件执行的操作
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        currentEventType = EventType.OnPointerClick;
        // A click is forwarded as a submit event, so target runs its ISubmitHandler rather than
        // IPointerClickHandler.
        PassEvent<ISubmitHandler>(eventData, ExecuteEvents.submitHandler);
    }

    /// <summary>
    /// 当鼠标开始点击拖拽或手指开始点击拖拽时，需要执行的操作
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        currentEventType = EventType.OnBeginDrag;
        PassEvent(eventData, ExecuteEvents.beginDragHandler);
    }

    /// <summary>
    /// 当鼠标拖拽中或手指拖拽中时，需要执行的操作
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        currentEventType = EventType.OnDrag;
        PassEvent(eventData, ExecuteEvents.dragHandler);
    }

    /// <summary>
    /// 当鼠标结束拖拽或手指结束拖拽时，需要执行的操作
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        // Cleared before forwarding, so end-drag reaches target only if target is under the
        // pointer when the drag ends.
        onDragObj = null;
        currentEventType = EventType.OnEndDrag;
        PassEvent(eventData, ExecuteEvents.endDragHandler);
    }

    #endregion

    public void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function)
 where T : IEventSystemHandler
    {
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(data, results);

        //当拖拽不释放时，每帧执行的事件将会不断向拖拽发起的目标物体执行
        if (currentEventType == EventType.OnDrag && onDragObj != null)
        {
            ExecuteEvents.Execute<T>(onDragObj, data, function);
            return;
        }

        // Only the first hit that equals target is used; other hit objects never receive the
        // event.
        for (int i = 0; i < results.Count; i++)
        {
            //当前触发事件的物体若是穿透目标，则执行穿透事件
            if (target == results[i].gameObject)
            {
                //记录下拖拽时开始点击的对象，并将事件转交给该对象
                if (currentEventType == EventType.OnBeginDrag)
                    onDragObj = target;

                ExecuteEvents.Execute<T>(results[i].gameObject, data, function);
                break;
            }
        }
    }
}
