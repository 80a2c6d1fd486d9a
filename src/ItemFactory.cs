/*
 * Builds pooled UI objects for the firework board: item tiles, item stop markers and a merge
 * reminder. The constructor loads the three prefabs once and initializes FireworkModel first,
 * since every sprite and name lookup here reads FireworkModel.inst. Each create method gets or
 * makes a PoolManager pool by name, spawns from it, reparents and resets the transform, activates
 * the object and, for items and stops, applies the sprite for the given ItemType. The static
 * change methods re-skin objects that are already spawned without touching the pools.
 */
using UnityEngine;
using PririTo;
using UnityEngine.UI;



public class ItemFactory
{
    GameObject itemPrefab;
    GameObject itemStopPrefab;
    GameObject mergeRemindObjPrefab;
    const string itemPrefabName = "Item";
    const string itemStopPrefabName = "ItemStop";
    const string fireworkPackageName = "FireworkPackage";
    const string mergeRemindObjName = "MergeRemindObj";

    public ItemFactory()
    {
        Init();
    }

    void Init()
    {
        // FireworkModel is initialized here, ahead of any create call that reads its name and
        // sprite tables.
        FireworkModel.inst.Init();
        itemPrefab = Mgr.assetMgr.LoadFromResource<GameObject>(eAssetType.Prefab, itemPrefabName);
        itemStopPrefab = Mgr.assetMgr.LoadFromResource<GameObject>(eAssetType.Prefab, itemStopPrefabName);
        mergeRemindObjPrefab = Mgr.assetMgr.LoadFromResource<GameObject>(eAssetType.Prefab, mergeRemindObjName);
    }

    public static void ChangeItemImg(ItemCom itemCom)
    {
        var image = itemCom.GetComponentsInChildren<Image>();
        // Overrides exactly the first three child Images with the sprite for the item's own type;
        // any Images after the third keep their sprite.
        for (int i = 0; i < 3; i++)
        {
            image[i].overrideSprite = FireworkModel.inst.prefabImage[itemCom.ownItem.itemType];
        }
    }
    public Transform CreateItem(ItemType i, Transform parent, Vector3 position)
    {
        Transform t = null;
        var name = FireworkModel.inst.GetNameWithType(i);
        // Every item type shares itemPrefab but gets its own pool keyed by the type's name, so
        // each type's pool is created on its first spawn.
        if (!PoolManager.inst.HasPool(name))
        {
            PoolManager.inst.AddPool(name, itemPrefab);
            t = PoolManager.inst.Spawn(name);
        }
        else
        {
            t = PoolManager.inst.Spawn(name);

        }

        // SetParent keeps the world transform by default, so scale and local position are reset
        // afterwards to place the object relative to the new parent.
        t.SetParent(parent);
        t.localScale = Vector3.one;
        t.localPosition = position;
        var itemObj = t.gameObject;
        itemObj.name = name;
        itemObj.SetActive(true);

        var image = itemObj.GetComponentsInChildren<Image>();
        for (int n = 0; n < image.Length; n++)
        {
            image[n].overrideSprite = FireworkModel.inst.prefabImage[i];
        }
        return t;
    }

    public static void ChangeItemStopImg(ItemStopCom itemStopCom, ItemType i)
    {
        // Only the first child Image is re-skinned, and nothing happens if the stop object has
        // none.
        var image = itemStopCom.GetComponentInChildren<Image>();
        if (image != null)
        {
            image.overrideSprite = FireworkModel.inst.prefabImage[i];
        }

    }

    public Transform CreateItemStop(ItemType i, Transform parent, Vector3 position)
    {
        Transform t = null;
        // All stop markers share one pool whatever their ItemType; the type only picks the sprite
        // applied below.
        var name = itemStopPrefabName;
        if (!PoolManager.inst.HasPool(name))
        {
            PoolManager.inst.AddPool(name, itemStopPrefab);
            t = PoolManager.inst.Spawn(name);
        }
        else
        {
            t = PoolManager.inst.Spawn(name);

        }
        t.SetParent(parent);
        t.localScale = Vector3.one;
        t.localPosition = position;
        var itemObj = t.gameObject;
        itemObj.name = name;
        itemObj.SetActive(true);

        var image = itemObj.GetComponentInChildren<Image>();
        image.overrideSprite = FireworkModel.inst.prefabImage[i];
        return t;
    }

    public Transform CreateMergeRemindObj(Transform parent, Vector3 position)
    {
        Transform t = null;
        var name = mergeRemindObjName;
        if (!PoolManager.inst.HasPool(name))
        {
            PoolManager.inst.AddPool(name, mergeRemindObjPrefab);
            t = PoolManager.inst.Spawn(name);
        }
        else
        {
            t = PoolManager.inst.Spawn(name);


        }
        t.SetParent(parent);
        t.localScale = Vector3.one;
        t.localPosition = position;
        var itemObj = t.gameObject;
        itemObj.name = name;
        itemObj.SetActive(true);

        return t;
    }

    public void DisposeMergeRemindObj()
    {
        // Disposes the merge reminder pool as a whole, found by the same name CreateMergeRemindObj
        // spawns from.
        PoolManager.inst.Dispose(mergeRemindObjName);
    }
}
