/*
 * Abstract base for item slots. It holds the ItemCom it contains, an id, a stop component, the
 * canPlace flag and a blast callback, and caches its RectTransform in Awake. It offers empty
 * virtual hooks for subclasses to override, and subclasses that override Awake call base.Awake so
 * rect gets set.
 */
using UnityEngine;

public abstract class IItemContainer : MonoBehaviour
{
    public ItemCom itemCom;
    public RectTransform rect;
    public int id;
    public ItemStopCom itemStopCom;
    public bool canPlace;
    public System.Action<ItemType> OnPlayBlastCb;

    protected virtual void Awake()
    {
        rect = GetComponent<RectTransform>();
    }

    public void ClearItemCom()
    {
        itemCom = null;
    }

    public virtual void StartLauncherFirework(Transform t, int lv)
    {

    }

    public virtual void FinishLauncherFirework()
    {

    }

    public virtual void UnlockItem(bool b)
    {

    }

    public virtual void InitCreateEffectPos(Vector3 p)
    {

    }

    public virtual void SetLauncherImg(bool b)
    { 
    
    }
}
