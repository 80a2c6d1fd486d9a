// Stand-in for UnityEngine.EventSystems (Unity UI event system): handler interfaces, event data,
// RaycastResult, EventSystem (one graphic raycast over all canvases), ExecuteEvents, and InputSim
// (stand-in only: taps and drags routed like StandaloneInputModule).
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }

    public partial class BaseEventData
    {
        /// <summary>
        /// The event system argument is dropped here, unlike Unity, which stores it in the event
        /// data.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public partial class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0 }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public InputButton button { get; set; }
        public bool eligibleForClick { get; set; }
        public bool dragging { get; set; }
        public Camera pressEventCamera => pointerPressRaycast.module?.eventCamera;
    }

    public partial struct RaycastResult
    {
        public GameObject gameObject { get; set; }
        public BaseRaycaster module;
        public int depth;
        public int sortingOrder;
    }

    public abstract partial class BaseRaycaster : MonoBehaviour
    {
        public abstract Camera eventCamera { get; }
    }

    public partial class EventSystem : MonoBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();

        // The first enabled event system.
        public static EventSystem current => systems.Count > 0 ? systems[0] : null;

        void OnEnable() { systems.Add(this); }
        void OnDisable() { systems.Remove(this); }

        // Active, enabled Graphics with raycastTarget under an enabled Canvas whose rect holds the
        // point, top-most first: by the sorting order of their canvas (the nearest one with
        // overrideSorting, else the root canvas), then by hierarchy draw order (later on top).
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            raycastResults.AddRange(Raycast(eventData.position));
        }

        /// <summary>
        /// Hits come from every enabled canvas, whether or not it carries a raycaster. CanvasGroup
        /// blocksRaycasts and raycast filters such as alpha hit tests are not applied. Unity's
        /// GraphicRaycaster checks both.
        /// </summary>
        internal static List<RaycastResult> Raycast(Vector2 screen)
        {
            var hits = new List<RaycastResult>();
            Vector3 world = ScreenMap.ToWorld(screen);
            int order = 0;
            foreach (Transform root in EngineLoop.roots.ToArray()) Visit(root, null, world, hits, ref order);
            hits.Sort((a, b) => a.sortingOrder != b.sortingOrder ? b.sortingOrder.CompareTo(a.sortingOrder) : b.depth.CompareTo(a.depth));
            return hits;
        }

        static void Visit(Transform t, Canvas sortCanvas, Vector3 world, List<RaycastResult> hits, ref int order)
        {
            GameObject go = t.m_GameObject;
            if (!go.m_Active) return;
            if (go.GetComponent(typeof(Canvas)) is Canvas c)
            {
                if (!c.enabled) return;
                if (sortCanvas == null || c.overrideSorting) sortCanvas = c;
            }
            order++;
            if (sortCanvas != null)
            {
                foreach (Component comp in go.m_Components)
                {
                    if (comp is UI.Graphic g && g.enabled && g.raycastTarget && g.rectTransform.rect.Contains(t.InverseTransformPoint(world)))
                    {
                        hits.Add(new RaycastResult
                        {
                            gameObject = go, module = go.GetComponentInParent<BaseRaycaster>(), depth = order,
                            sortingOrder = sortCanvas.sortingOrder,
                        });
                    }
                }
            }
            foreach (Transform child in t.m_Children.ToArray()) Visit(child, sortCanvas, world, hits, ref order);
        }
    }

    public partial class StandaloneInputModule : MonoBehaviour { }

    public static partial class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get; } = (h, d) => h.OnPointerEnter((PointerEventData)d);
        public static EventFunction<IPointerExitHandler> pointerExitHandler { get; } = (h, d) => h.OnPointerExit((PointerEventData)d);
        public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, d) => h.OnPointerDown((PointerEventData)d);
        public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, d) => h.OnPointerUp((PointerEventData)d);
        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, d) => h.OnPointerClick((PointerEventData)d);
        public static EventFunction<IBeginDragHandler> beginDragHandler { get; } = (h, d) => h.OnBeginDrag((PointerEventData)d);
        public static EventFunction<IDragHandler> dragHandler { get; } = (h, d) => h.OnDrag((PointerEventData)d);
        public static EventFunction<IEndDragHandler> endDragHandler { get; } = (h, d) => h.OnEndDrag((PointerEventData)d);
        public static EventFunction<IDropHandler> dropHandler { get; } = (h, d) => h.OnDrop((PointerEventData)d);
        public static EventFunction<ISubmitHandler> submitHandler { get; } = (h, d) => h.OnSubmit(d);

        // Handlers on that object only (behaviours must be active and enabled); exceptions are logged.
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (target == null) return false;
            var handlers = Handlers<T>(target);
            foreach (T h in handlers)
            {
                try { functor(h, eventData); }
                catch (Exception e) { Debug.LogException(e); }
            }
            return handlers.Count > 0;
        }

        // The first object from root upwards that handles T gets it; returns that object.
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            GameObject go = GetEventHandler<T>(root);
            if (go != null) Execute(go, eventData, callbackFunction);
            return go;
        }

        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            for (Transform t = root == null ? null : root.transform; t != null; t = t.parent)
            {
                if (Handlers<T>(t.gameObject).Count > 0) return t.gameObject;
            }
            return null;
        }

        static List<T> Handlers<T>(GameObject go)
        {
            var list = new List<T>();
            foreach (Component c in go.m_Components)
            {
                if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled)) list.Add(h);
            }
            return list;
        }
    }

    // Stand-in only: input like StandaloneInputModule with one finger. Each step runs a frame.
    public static partial class InputSim
    {
        // Screen point of the centre of its rect.
        public static Vector2 ScreenPointOf(GameObject go)
        {
            var rt = (RectTransform)go.transform;
            return ScreenMap.ToScreen(rt.TransformPoint(rt.rect.center));
        }

        static PointerEventData held;

        // Raycast; down on the top-most hit, a frame, up + click, a frame.
        public static void Click(Vector2 screen)
        {
            Hold(screen);
            Release();
        }

        // Down on the top-most hit, a frame; the finger stays down until Release.
        public static void Hold(Vector2 screen)
        {
            held = Press(screen);
            EngineLoop.Step(EngineLoop.FixedStep);
        }

        // Up + click where the held finger is, a frame; false when no finger is down.
        public static bool Release()
        {
            if (held == null) return false;
            Release(held, held.position);
            held = null;
            EngineLoop.Step(EngineLoop.FixedStep);
            return true;
        }

        // Down on 'from', a frame, beginDrag, 5 drag moves (a frame each), drop on what is at 'to',
        // endDrag, a frame.
        public static void Drag(Vector2 from, Vector2 to)
        {
            PointerEventData ped = Press(from);
            EngineLoop.Step(EngineLoop.FixedStep);
            for (int i = 1; i <= 5; i++)
            {
                Vector2 p = Vector2.Lerp(from, to, i / 5f);
                ped.position = p;
                Hover(ped, Top(p));
                // The drag begins on the first move whenever a drag handler was found at press. No
                // movement threshold applies and no initializePotentialDrag is sent. Unity's
                // StandaloneInputModule waits until the pointer has moved past the event system's
                // drag threshold.
                if (i == 1 && ped.pointerDrag != null)
                {
                    if (ped.pointerPress != ped.pointerDrag)
                    {
                        ExecuteEvents.Execute(ped.pointerPress, ped, ExecuteEvents.pointerUpHandler);
                        ped.eligibleForClick = false;
                        ped.pointerPress = null;
                    }
                    ExecuteEvents.Execute(ped.pointerDrag, ped, ExecuteEvents.beginDragHandler);
                    ped.dragging = true;
                }
                if (ped.dragging) ExecuteEvents.Execute(ped.pointerDrag, ped, ExecuteEvents.dragHandler);
                EngineLoop.Step(EngineLoop.FixedStep);
            }
            Release(ped, to);
            EngineLoop.Step(EngineLoop.FixedStep);
        }

        static RaycastResult Top(Vector2 screen)
        {
            List<RaycastResult> hits = EventSystem.Raycast(screen);
            return hits.Count > 0 ? hits[0] : new RaycastResult();
        }

        static PointerEventData Press(Vector2 screen)
        {
            // Unlike StandaloneInputModule, this stub never sets clickCount or clickTime, so
            // handlers that count double taps see their default values.
            var ped = new PointerEventData(EventSystem.current) { position = screen, button = PointerEventData.InputButton.Left };
            RaycastResult hit = Top(screen);
            Hover(ped, hit);
            ped.pointerPressRaycast = hit;
            GameObject go = hit.gameObject;
            ped.eligibleForClick = true;
            GameObject pressed = ExecuteEvents.ExecuteHierarchy(go, ped, ExecuteEvents.pointerDownHandler);
            ped.pointerPress = pressed != null ? pressed : ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            ped.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(go);
            return ped;
        }

        static void Release(PointerEventData ped, Vector2 screen)
        {
            ped.position = screen;
            RaycastResult hit = Top(screen);
            ped.pointerCurrentRaycast = hit;
            GameObject over = hit.gameObject;
            ExecuteEvents.Execute(ped.pointerPress, ped, ExecuteEvents.pointerUpHandler);
            GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
            if (ped.pointerPress != null && ped.pointerPress == clickHandler && ped.eligibleForClick)
                ExecuteEvents.Execute(ped.pointerPress, ped, ExecuteEvents.pointerClickHandler);
            else if (ped.pointerDrag != null && ped.dragging)
                ExecuteEvents.ExecuteHierarchy(over, ped, ExecuteEvents.dropHandler);
            ped.eligibleForClick = false;
            ped.pointerPress = null;
            if (ped.pointerDrag != null && ped.dragging) ExecuteEvents.Execute(ped.pointerDrag, ped, ExecuteEvents.endDragHandler);
            ped.dragging = false;
            ped.pointerDrag = null;
            Hover(ped, new RaycastResult());
        }

        static bool Under(GameObject go, Transform p)
        {
            for (Transform t = go == null ? null : go.transform; t != null; t = t.m_Parent) if (t == p) return true;
            return false;
        }

        // The pointer is now over hit: exit to the old object's chain, enter to the new one's.
        static void Hover(PointerEventData ped, RaycastResult hit)
        {
            ped.pointerCurrentRaycast = hit;
            GameObject now = hit.gameObject;
            if (ped.pointerEnter == now) return;
            for (Transform t = ped.pointerEnter?.transform; t != null; t = t.parent)
                if (!Under(now, t)) ExecuteEvents.Execute(t.gameObject, ped, ExecuteEvents.pointerExitHandler);
            GameObject old = ped.pointerEnter;
            ped.pointerEnter = now;
            for (Transform t = now?.transform; t != null; t = t.parent)
                if (!Under(old, t)) ExecuteEvents.Execute(t.gameObject, ped, ExecuteEvents.pointerEnterHandler);
        }
    }
}
