using System.Collections.Generic;
using UnityEngine;

public static class RandomUtils
{
    /// <summary>
    /// Weighted pick: each key is drawn with the chance of its weight over the sum of weights.
    /// </summary>
    public static object GetRand(Dictionary<object, float> dic)
    {
        float total = 0;
        foreach (var kv in dic)
        {
            total += kv.Value;
        }
        float r = Random.Range(0f, total);
        object last = null;
        foreach (var kv in dic)
        {
            if (r < kv.Value)
            {
                return kv.Key;
            }
            r -= kv.Value;
            last = kv.Key;
        }
        // r can equal the total; that draw falls to the last key.
        return last;
    }
}
