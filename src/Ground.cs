/*
 * Describes a ground area as a polygon of points at a height, holding nested child areas sorted by
 * height. GetYByPos returns the height of the highest child whose area contains the point, or the
 * area's own height when none does. Children of children are not searched.
 */
#pragma warning disable 0649
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Ground
{
    public float groundY;
    public List<Vector3> points = new List<Vector3>();
    public List<Ground> childrens = new List<Ground>();
    public Ground(List<Vector3> ps, float y)
    {
        points.AddRange(ps);
        groundY = y;
    }
    public void Add(Ground g)
    {
        childrens.Add(g);
        // Keeps children in ascending groundY, so the backward scan in GetYByPos tries the highest
        // first.
        childrens.Sort((g1, g2) => { return g1.groundY > g2.groundY ? 1 : g1.groundY == g2.groundY ? 0 : -1; });
    }
    public bool IsInArea(Vector3 p)
    {
        return UnityExtension.IsInArea(p, points);
    }
    public float GetYByPos(Vector3 pos)
    {
        if (childrens == null) { return groundY; }
        // E.g. children at heights 1 and 3 that both contain pos give 3.
        for (int i = childrens.Count - 1; i > -1; i--)
        {
            if (childrens[i].IsInArea(pos))
            {
                return childrens[i].groundY;
            }
        }
        return groundY;
    }
}
