// Stand-in for UnityEngine (Unity engine): GameObject, Component, Behaviour, MonoBehaviour,
// Transform and RectTransform (hierarchy, local/world TRS, sibling order, rect and corners).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        [NonSerialized] internal bool m_Active = true, m_Asset, m_DontDestroy;
        [NonSerialized] internal Transform m_Transform;
        [NonSerialized] internal List<Component> m_Components = new List<Component>();
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }

        // asset = part of a loaded prefab: kept out of the scene, no messages.
        internal GameObject(string name, bool asset)
        {
            m_Name = name;
            m_Asset = asset;
            // Every object gets a RectTransform here, unlike Unity, where a new GameObject gets a
            // plain Transform and only UI objects carry a RectTransform; Cloner casts each
            // transform to RectTransform on that basis.
            m_Transform = new RectTransform { m_GameObject = this };
            m_Components.Add(m_Transform);
            if (!asset) EngineLoop.roots.Add(m_Transform);
        }

        public GameObject gameObject => this;
        public Transform transform => m_Transform;
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.activeInHierarchy);
        // Active in the scene: its behaviours get messages.
        internal bool Live => !m_Asset && !m_Destroyed && activeInHierarchy;

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            bool was = Live;
            m_Active = value;
            if (Live != was) EngineLoop.Activation(this, !was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        // Awake (and OnEnable) run at once when the object is active in the scene.
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (r.m_Type0 != null && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            }
            if (typeof(Transform).IsAssignableFrom(componentType)) return m_Transform;
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (!m_Asset && c is Behaviour b)
            {
                EngineLoop.Register(b);
                if (Live) EngineLoop.Activate(b);
            }
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        // Depth first; this object is always searched, inactive children only if includeInactive.
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            foreach (Transform t in EngineLoop.Walk(m_Transform, includeInactive, true))
            {
                foreach (Component c in t.m_GameObject.m_Components) if (c is T r) return r;
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            foreach (Transform t in EngineLoop.Walk(m_Transform, includeInactive, true))
            {
                foreach (Component c in t.m_GameObject.m_Components) if (c is T r) list.Add(r);
            }
            return list.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!t.m_GameObject.activeInHierarchy) continue;
                foreach (Component c in t.m_GameObject.m_Components) if (c is T r) return r;
            }
            return default;
        }

        // By name, active scene objects only.
        public static GameObject Find(string name)
        {
            foreach (Transform root in EngineLoop.roots.ToArray())
            {
                foreach (Transform t in EngineLoop.Walk(root, false)) if (t.m_GameObject.m_Name == name) return t.m_GameObject;
            }
            return null;
        }
    }

    public partial class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;
        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.m_Transform;
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
    }

    public partial class Behaviour : Component
    {
        bool m_Enabled = true;
        // m_Running: OnEnable was called and OnDisable not yet since.
        [NonSerialized] internal bool m_Awoken, m_Running, m_Started;
        [NonSerialized] internal Messages m_Msgs;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_GameObject == null || !m_GameObject.Live || m_Destroyed) return;
                if (value) EngineLoop.Activate(this);
                else EngineLoop.Deactivate(this, false);
            }
        }

        public bool isActiveAndEnabled => m_Enabled && m_GameObject.activeInHierarchy;
    }

    public partial class MonoBehaviour : Behaviour
    {
        // Runs to the first yield now; resumed by the frame loop. Not on an inactive object.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!m_GameObject.Live)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Owner = this };
            c.m_Stack.Push(routine);
            EngineLoop.coroutines.Add(c);
            EngineLoop.Resume(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.m_Done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in EngineLoop.coroutines) if ((object)c.m_Owner == this) c.m_Done = true;
        }

        // Calls the method by name (any access) after 'time' seconds of game time.
        public void Invoke(string methodName, float time)
        {
            EngineLoop.invokes.Add(new EngineLoop.Invocation { owner = this, method = methodName, due = Time.time + time });
        }

        public void CancelInvoke()
        {
            foreach (EngineLoop.Invocation i in EngineLoop.invokes) if ((object)i.owner == this) i.cancelled = true;
        }
    }

    public partial class Transform : Component
    {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal List<Transform> m_Children = new List<Transform>();
        [NonSerialized] internal Vector3 m_LocalPosition;
        [NonSerialized] internal Quaternion m_LocalRotation = Quaternion.identity;
        [NonSerialized] internal Vector3 m_LocalScale = Vector3.one;

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => m_LocalRotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
            set => m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
            return m_Parent == null ? v : m_Parent.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
            v = Quaternion.Inverse(m_LocalRotation) * (v - m_LocalPosition);
            return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
        }

        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public Transform parent => m_Parent;
        public Transform root => m_Parent == null ? this : m_Parent.root;
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool was = m_GameObject.Live;
            SetParentInternal(p, worldPositionStays);
            if (m_GameObject.Live != was) EngineLoop.Activation(m_GameObject, !was);
        }

        internal void SetParentInternal(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_Parent)) return;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            Attach(p);
            if (!worldPositionStays) return;
            position = wp;
            rotation = wr;
            Vector3 ps = p == null ? Vector3.one : p.lossyScale;
            m_LocalScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
        }

        internal void Attach(Transform p)
        {
            Siblings()?.Remove(this);
            m_Parent = p;
            if (p != null) p.m_Children.Add(this);
            else if (!m_GameObject.m_Asset) EngineLoop.roots.Add(this);
        }

        List<Transform> Siblings() => m_Parent != null ? m_Parent.m_Children : m_GameObject.m_Asset ? null : EngineLoop.roots;

        public int childCount => m_Children.Count;
        public Transform GetChild(int index) => m_Children[index];
        public int GetSiblingIndex() => Siblings()?.IndexOf(this) ?? 0;
        public void SetSiblingIndex(int index)
        {
            List<Transform> s = Siblings();
            if (s == null) return;
            s.Remove(this);
            s.Insert(Math.Max(0, Math.Min(index, s.Count)), this);
        }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        // Relative path "A/B/C" over direct children (inactive ones too).
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string seg in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.m_Children) if (c.m_GameObject.m_Name == seg) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
    }

    // Every GameObject's transform is a RectTransform. localPosition is the pivot's position in
    // the parent; rect = (-w*px, -h*py, w, h) from sizeDelta; anchors are not modelled.
    public sealed partial class RectTransform : Transform
    {
        [NonSerialized] internal Vector2 m_SizeDelta = new Vector2(100, 100);
        [NonSerialized] internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        public Vector2 pivot { get => m_Pivot; set => m_Pivot = value; }
        public Vector2 anchoredPosition
        {
            // This is simply localPosition's x and y here; in Unity anchoredPosition is measured
            // from the anchors' reference point, so the two values agree only for some anchor
            // settings.
            get => new Vector2(m_LocalPosition.x, m_LocalPosition.y);
            set => m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z);
        }
        public Rect rect => new Rect(-m_SizeDelta.x * m_Pivot.x, -m_SizeDelta.y * m_Pivot.y, m_SizeDelta.x, m_SizeDelta.y);

        // Bottom-left, top-left, top-right, bottom-right, in world space.
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0));
            fourCornersArray[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0));
            fourCornersArray[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0));
            fourCornersArray[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0));
        }
    }
}
