using System;
using System.Collections.Generic;
using UnityEngine;

public static class UnityExtension
{
    /// <summary>
    /// The component of type T on go, added when there is none.
    /// </summary>
    public static T GetMissingComponent<T>(this GameObject go) where T : Component
    {
        T t = go.GetComponent<T>();
        if (t == null)
        {
            t = go.AddComponent<T>();
        }
        return t;
    }

    /// <summary>
    /// Puts the local transform back to identity (after SetParent).
    /// </summary>
    public static void Reset(this GameObject go)
    {
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Calls cb on go and on every object below it, parents first.
    /// </summary>
    public static void IterateGameObject(this GameObject go, Action<GameObject> cb)
    {
        cb(go);
        for (int i = 0; i < go.transform.childCount; i++)
        {
            IterateGameObject(go.transform.GetChild(i).gameObject, cb);
        }
    }

    /// <summary>
    /// Whether p lies inside the polygon area, on the ground plane (x, z).
    /// </summary>
    public static bool IsInArea(Vector3 p, List<Vector3> area)
    {
        bool inside = false;
        for (int i = 0, j = area.Count - 1; i < area.Count; j = i++)
        {
            Vector3 a = area[i];
            Vector3 b = area[j];
            if ((a.z > p.z) != (b.z > p.z) && p.x < (b.x - a.x) * (p.z - a.z) / (b.z - a.z) + a.x)
            {
                inside = !inside;
            }
        }
        return inside;
    }
}
