/*
 * Spawns pooled visual effects by name and parents them under a given transform. Each public Play
 * method asks EffectNameStatic for a name, and that name serves as both the pool key and the
 * resource path. The prefab is looked up or loaded only when PoolManager has no pool for that name
 * yet. CreateEffAt then creates the pool if needed, spawns an instance, places it and hands it to
 * AutoDestroyCom. The dispose methods tear down pools through PoolManager, but only for names
 * whose prefabs this factory has cached.
 */
using System.Collections.Generic;
using PririTo;
using UnityEngine;
using DG.Tweening;

public class EffectFactory
{
    /// <summary>
    /// Lazily created single instance; the private constructor forces all access through inst.
    /// </summary>
    private static EffectFactory effectFactory;
    /// <summary>
    /// Cache of loaded prefabs keyed by effect name; the dispose methods also use it as the list of
    /// pools this factory is responsible for.
    /// </summary>
    private Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    private EffectFactory() { }
    public static EffectFactory inst
    {
        get
        {
            if (effectFactory == null)
            {
                effectFactory = new EffectFactory();
            }
            return effectFactory;
        }
    }
    /// <summary>
    /// Creates the pool for name on first use, with max passed through and -1 at every call here,
    /// then spawns from it; prefab is read only in that first case, so callers may pass null once
    /// the pool exists.
    /// </summary>
    private Transform CreateEffAt(GameObject prefab, Transform parent, Vector3 point, Vector3 rotate, string name, float autoDestroySec, int max = -1)
    {
        Transform t = null;
        if (!PoolManager.inst.HasPool(name))
        {
            PoolManager.inst.AddPool(name, prefab,max);
            t = PoolManager.inst.Spawn(name);
        }
        else
        {
            t = PoolManager.inst.Spawn(name);
        }
        // The parent is set before scale, rotation and position, so those local values apply
        // relative to the new parent rather than the old one.
        t.SetParent(parent);
        t.localScale = Vector3.one;
        t.localRotation = Quaternion.Euler(rotate);
        GameObject obj = t.gameObject;
        // The object is renamed to the full effect name including its folder prefix, e.g.
        // "UiEffect/MergeEff".
        obj.name = name;
        obj.transform.localPosition = point;
        obj.SetActive(true);
        // Hands the spawned object to AutoDestroyCom with the caller's lifetime in seconds: 10 for
        // projectiles and 5 for every other effect here.
        AutoDestroyCom.AutoDestroy(t.gameObject, autoDestroySec);
        return t;
    }

    private bool HasPool(string name)
    {
        return PoolManager.inst.HasPool(name);
    }

    /// <summary>
    /// Picks the projectile variant from lv rather than at random; p is a local position under t.
    /// </summary>
    public Transform PlayProjectile(Vector3 p, Transform t,int lv)
    {
        string effectName = EffectNameStatic.GetRandProjectileNameWithLv(lv);
        GameObject go = null;
        // The prefab is fetched only when no pool exists; otherwise go stays null, which
        // CreateEffAt tolerates because it spawns from the existing pool. A cache hit in
        // TryGetValue also sets go, so a pool removed by a dispose method is rebuilt from the
        // cached prefab without reloading.
        if (!HasPool(effectName))
        {
            if (!prefabs.TryGetValue(effectName, out go))
            {
                prefabs.Add(effectName, Mgr.assetMgr.LoadFromResource<GameObject>(eAssetType.Effect, effectName));
                go = prefabs[effectName];
            }
        }
        return CreateEffAt(go, t, p, Vector3.zero, effectName, 10,-1);
    }

    public Transform PlayMuzzle(Vector3 p, Transform t)
    {
        string effectName = EffectNameStatic.GetRandMuzzleName();
        GameObject go = null;
        if (!HasPool(effectName))
        {
            if (!prefabs.TryGetValue(effectName, out go))
            {
                prefabs.Add(effectName, Mgr.assetMgr.LoadFromResource<GameObject>(eAssetType.Effect, effectName));
                go = prefabs[effectName];
            }

        }
        return CreateEffAt(go, t, p, Vector3.zero, effectName, 5f, -1);
    }

    public Transform PlayBlast(Vector3 p, Transform t,int id)
    {
        string effectName = EffectNameStatic.GetBlastName(id);
        GameObject go = null;
        if (!HasPool(effectName))
        {
            if (!prefabs.TryGetValue(effectName, out go))
            {
                prefabs.Add(effectName, Mgr.assetMgr.LoadFromResource<GameObject>(eAssetType.Effect, effectName));
                go = prefabs[effectName];
            }
        }
        return CreateEffAt(go, t, p, Vector3.zero, effectName, 5f, -1);
    }

    public Transform PlayMergeEff(Vector3 p,Transform t)
    {
        string effectName = EffectNameStatic.GetRandMergeEffectName();
        GameObject go = null;
        if (!HasPool(effectName))
        {
            if (!prefabs.TryGetValue(effectName, out go))
            {
                prefabs.Add(effectName, Mgr.assetMgr.LoadFromResource<GameObject>(eAssetType.Effect, effectName));
                go = prefabs[effectName];
            }
        }
        return CreateEffAt(go, t, p, Vector3.zero, effectName, 5f, -1);
    }

    public Transform PlayGetExperienceEff (Vector3 p, Transform t)
    {
        string effectName = EffectNameStatic.GetRandGetExperienceEffectName();
        GameObject go = null;
        if (!HasPool(effectName))
        {
            if (!prefabs.TryGetValue(effectName, out go))
            {
                prefabs.Add(effectName, Mgr.assetMgr.LoadFromResource<GameObject>(eAssetType.Effect, effectName));
                go = prefabs[effectName];
            }
        }
        return CreateEffAt(go, t, p, Vector3.zero, effectName, 5f, -1);
    }

    public Transform PlayPackageEff(Vector3 p, Transform t)
    {
        string effectName = EffectNameStatic.GetRandPackageEffect();
        GameObject go = null;
        if (!HasPool(effectName))
        {
            if (!prefabs.TryGetValue(effectName, out go))
            {
                prefabs.Add(effectName, Mgr.assetMgr.LoadFromResource<GameObject>(eAssetType.Effect, effectName));
                go = prefabs[effectName];
            }
        }
        Transform obj = CreateEffAt(go, t, p, Vector3.zero, effectName, 5f, -1);
        // Pooled instances are reused, so every DOTweenAnimation under the spawned effect is
        // restarted to make a recycled package effect replay its tweens.
        DOTweenAnimation[] d = obj.GetComponentsInChildren<DOTweenAnimation>();
        for (int i = 0; i < d.Length; i++)
        {
            d[i].DORestart(false);
        }
        
        return obj;
    }

    public Transform PlayGetCoinEffect(Vector3 p, Transform t)
    {
        string effectName = EffectNameStatic.GetRandGetCoinEffect();
        GameObject go = null;
        if (!HasPool(effectName))
        {
            if (!prefabs.TryGetValue(effectName, out go))
            {
                prefabs.Add(effectName, Mgr.assetMgr.LoadFromResource<GameObject>(eAssetType.Effect, effectName));
                go = prefabs[effectName];
            }
        }
        return CreateEffAt(go, t, p, Vector3.zero, effectName, 5f, -1);
    }

    public Transform PlayGetCoinBlastEffect(Vector3 p, Transform t)
    {
        string effectName = EffectNameStatic.GetRandGetCoinBlastEffect();
        GameObject go = null;
        if (!HasPool(effectName))
        {
            if (!prefabs.TryGetValue(effectName, out go))
            {
                prefabs.Add(effectName, Mgr.assetMgr.LoadFromResource<GameObject>(eAssetType.Effect, effectName));
                go = prefabs[effectName];
            }
        }
        return CreateEffAt(go, t, p, Vector3.zero, effectName, 5f, -1);
    }

    public Transform PlayRecycleEffect(Vector3 p, Transform t)
    {
        string effectName = EffectNameStatic.GetRandRecycleEffect();
        GameObject go = null;
        if (!HasPool(effectName))
        {
            if (!prefabs.TryGetValue(effectName, out go))
            {
                prefabs.Add(effectName, Mgr.assetMgr.LoadFromResource<GameObject>(eAssetType.Effect, effectName));
                go = prefabs[effectName];
            }
        }
        return CreateEffAt(go, t, p, Vector3.zero, effectName, 5f, -1);
    }



    /// <summary>
    /// Disposes only the coin pool and leaves its prefab in the cache, so the next
    /// PlayGetCoinEffect finds no pool, reuses the cached prefab and creates the pool again.
    /// </summary>
    public void DisposeGetCoinEffect () {
        string effectName = EffectNameStatic.GetRandGetCoinEffect();
        if (prefabs.ContainsKey(effectName))
        {
            PoolManager.inst.Dispose(effectName);
        }
    }

    public void DisposeGetExperienceEff()
    {
       string effectName =  EffectNameStatic.GetRandGetExperienceEffectName();
        if (prefabs.ContainsKey(effectName))
        {
            PoolManager.inst.Dispose(effectName);
        }
    }


    /// <summary>
    /// Disposes the pool of every cached name, then empties the cache so later Play calls load
    /// prefabs afresh.
    /// </summary>
    public void Dispose()
    {
        foreach (var item in prefabs)
        {
            PoolManager.inst.Dispose(item.Key);
        }
        prefabs.Clear();
    }

    


}
