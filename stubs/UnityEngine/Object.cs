// Stand-in for UnityEngine (Unity engine): Object (destroyed == null, Destroy, Instantiate,
// DontDestroyOnLoad, FindObjectsOfType), ScriptableObject and the attributes the game uses.
#pragma warning disable SYSLIB0050 // [NonSerialized] and [Serializable] steer what Instantiate copies
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public partial class Object
    {
        [NonSerialized] internal string m_Name;
        [NonSerialized] internal bool m_Destroyed;

        // A component's name is its GameObject's name.
        public string name
        {
            get => this is Component c ? c.m_GameObject.m_Name : m_Name;
            set { if (this is Component c) c.m_GameObject.m_Name = value; else m_Name = value; }
        }

        internal static bool IsNull(Object o) => (object)o == null || o.m_Destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && m_Destroyed;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => m_Destroyed ? "null" : name + " (" + GetType().FullName + ")";

        // Destroy takes effect at the end of the frame; DestroyImmediate at once.
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj) && !EngineLoop.pendingDestroy.Contains(obj)) EngineLoop.pendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject go) EngineLoop.DestroyNow(go);
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component c) EngineLoop.DestroyComponentNow(c);
            else obj.m_Destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // The flag is set on any GameObject, root or child; Unity accepts only root
            // GameObjects for DontDestroyOnLoad and logs a warning for others.
            if (go != null) go.m_DontDestroy = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent);

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        // Components on active scene objects only, in hierarchy order.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (GameObject root in EngineLoop.RootObjects())
            {
                if (root.activeSelf) list.AddRange(root.GetComponentsInChildren<T>(false));
            }
            return list.ToArray();
        }
    }

    public partial class ScriptableObject : Object
    {
    }

    // Deep copy of a GameObject hierarchy (Instantiate). Instance fields of every component are
    // copied by reflection (private and inherited too, except [NonSerialized] ones); references to
    // objects inside the source hierarchy point into the copy; arrays and lists are new; UnityEvents
    // get a new event with a copy of the listener list; other reference types are deep-copied when
    // [Serializable] (and not System's), else the copy keeps what its constructor made.
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly object Fresh = new object();

        internal static Object Clone(Object original, Transform parent)
        {
            if (IsNullObj(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object copy = (Object)CloneMemberwise(original);
                copy.m_Destroyed = false;
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject root = CopyTree(src, map, pairs);
            root.m_Name = src.m_Name + "(Clone)";
            foreach (var (s, d) in pairs) CopyFields(s, d, map);
            Transform rt = root.m_Transform;
            if (parent != null) rt.SetParentInternal(parent, false);
            foreach (var (s, d) in pairs) if (d is Behaviour b) EngineLoop.Register(b);
            if (root.Live) EngineLoop.Activation(root, true);
            return original is Component oc ? (Object)map[oc] : root;
        }

        static bool IsNullObj(Object o) => Object.IsNull(o);

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var dst = new GameObject(src.m_Name);
            dst.m_Active = src.m_Active;
            dst.layer = src.layer;
            dst.tag = src.tag;
            RectTransform s = (RectTransform)src.m_Transform, d = (RectTransform)dst.m_Transform;
            d.m_LocalPosition = s.m_LocalPosition; d.m_LocalRotation = s.m_LocalRotation; d.m_LocalScale = s.m_LocalScale;
            d.m_SizeDelta = s.m_SizeDelta; d.m_Pivot = s.m_Pivot;
            map[src] = dst;
            map[s] = d;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = dst;
                dst.m_Components.Add(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in s.m_Children)
            {
                GameObject cc = CopyTree(child.gameObject, map, pairs);
                cc.m_Transform.Attach(d);
            }
            return dst;
        }

        static FieldInfo[] Fields(Type t)
        {
            if (fieldCache.TryGetValue(t, out FieldInfo[] fs)) return fs;
            var list = new List<FieldInfo>();
            for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
            {
                foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields without [SerializeField] are kept in this list and copied as
                    // well. Unity's Instantiate copies only serialized fields, so in Unity such a
                    // field keeps the value its initializer gives it.
                    if ((f.Attributes & FieldAttributes.NotSerialized) == 0) list.Add(f);
                }
            }
            return fieldCache[t] = list.ToArray();
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(src.GetType()))
            {
                object v = CopyValue(f.GetValue(src), map);
                if (v != Fresh) f.SetValue(dst, v);
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Events.UnityEventBase e) return e.CloneEvent();
            if (v is Array a)
            {
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v) nl.Add(CopyValue(item, map));
                return nl;
            }
            if (v is Delegate || (t.Attributes & TypeAttributes.Serializable) == 0 || (t.Namespace ?? "").StartsWith("System")) return Fresh;
            object copy = RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(v, copy, map);
            return copy;
        }

        static object CloneMemberwise(object o) => typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed partial class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed partial class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed partial class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}

namespace UnityEngine.Serialization
{
    // Views only import this namespace; the attribute is not used.
    public sealed partial class FormerlySerializedAsAttribute : Attribute { }
}

namespace UnityEngine.UIExtensions
{
    // Not a Unity namespace (a UI-extensions package); EventPermeate only imports it.
    public static partial class UIExtensionsNamespace { }
}
