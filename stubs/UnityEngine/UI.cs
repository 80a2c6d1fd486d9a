// Stand-in for UnityEngine.UI and UnityEngine.Events (Unity UI): Graphic, Image, Text, Selectable,
// Button, Slider, CanvasScaler, GraphicRaycaster, ScrollRect (nothing is drawn), the horizontal
// and vertical layout groups (they place their children), UnityEvent and UnityAction.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract partial class UnityEventBase
    {
        internal abstract UnityEventBase CloneEvent();
    }

    public partial class UnityEvent : UnityEventBase
    {
        [NonSerialized] List<UnityAction> m_Calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { m_Calls.Add(call); }
        public void RemoveListener(UnityAction call) { m_Calls.RemoveAll(c => c.Equals(call)); }
        public void Invoke() { foreach (UnityAction c in m_Calls.ToArray()) c(); }

        // Instantiate: a new event of the same class with a copy of the listener list.
        internal override UnityEventBase CloneEvent()
        {
            var e = (UnityEvent)Activator.CreateInstance(GetType(), true);
            e.m_Calls = new List<UnityAction>(m_Calls);
            return e;
        }
    }
}

namespace UnityEngine.UI
{
    public abstract partial class Graphic : MonoBehaviour
    {
        [NonSerialized] Material m_DefaultMaterial;
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        // Never null: a fresh Material per Graphic.
        public Material material => m_DefaultMaterial ?? (m_DefaultMaterial = new Material { m_Name = "Default UI Material" });
        public RectTransform rectTransform => (RectTransform)transform;
        public virtual void SetNativeSize() { }
    }

    public partial class Image : Graphic
    {
        [NonSerialized] Sprite m_OverrideSprite;
        float m_FillAmount = 1;
        public Sprite sprite { get; set; }
        // Reads as the sprite shown: the override if set, else sprite.
        public Sprite overrideSprite { get => m_OverrideSprite != null ? m_OverrideSprite : sprite; set => m_OverrideSprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }

    public partial class Text : Graphic
    {
        string m_Text = "";
        public string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public partial class Selectable : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }
        public virtual bool IsInteractable() => interactable;
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
    }

    public partial class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public partial class ButtonClickedEvent : UnityEvent { }

        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick => m_OnClick;

        void Press()
        {
            if (isActiveAndEnabled && IsInteractable()) m_OnClick.Invoke();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) Press();
        }

        public virtual void OnSubmit(BaseEventData eventData) { Press(); }
    }

    public partial class Slider : Selectable
    {
        float m_Value;
        public float value { get => m_Value; set => m_Value = Mathf.Clamp01(value); }
    }

    public partial class ScrollRect : MonoBehaviour { }

    // Lays out its active direct children each frame, as Unity does before drawing, in the
    // smallest form the views use: upper-left alignment, no padding, each child keeps its sizeDelta
    // (child control and force expand off), stacked along the axis with 'spacing' between them.
    public abstract partial class LayoutGroup : MonoBehaviour
    {
        internal virtual void SetLayout() { }
        void LateUpdate() { SetLayout(); }
    }

    public abstract partial class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }

        internal override void SetLayout()
        {
            Rect r = ((RectTransform)transform).rect;
            bool vertical = this is VerticalLayoutGroup;
            float at = 0;
            foreach (Transform t in transform.m_Children)
            {
                if (!t.gameObject.activeSelf) continue;
                var c = (RectTransform)t;
                Vector2 s = c.sizeDelta, p = c.pivot;
                c.anchoredPosition = vertical
                    ? new Vector2(r.xMin + s.x * p.x, r.yMax - at - s.y * (1 - p.y))
                    : new Vector2(r.xMin + at + s.x * p.x, r.yMax - s.y * (1 - p.y));
                at += (vertical ? s.y : s.x) + spacing;
            }
        }
    }
    public partial class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public partial class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public partial class CanvasScaler : MonoBehaviour
    {
        public enum ScaleMode { ScaleWithScreenSize = 1 }
        public ScaleMode uiScaleMode { get; set; }
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
        public float matchWidthOrHeight { get; set; }
        public float scaleFactor { get; set; } = 1;
        public float referencePixelsPerUnit { get; set; } = 100;
    }

    // Holds its settings; the hit test itself is EventSystem.RaycastAll (one for all canvases).
    public partial class GraphicRaycaster : BaseRaycaster
    {
        public enum BlockingObjects { None = 0 }
        protected LayerMask m_BlockingMask = -1;
        public bool ignoreReversedGraphics { get; set; } = true;
        public BlockingObjects blockingObjects { get; set; }
        public override Camera eventCamera => GetComponent<Canvas>()?.worldCamera;
    }
}
