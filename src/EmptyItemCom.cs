/*
 * A container slot whose unlock state sets canPlace and shows or hides the slot itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmptyItemCom : IItemContainer
{
    private Transform lockTransform;
    private Transform unlockTransform;
    protected override void Awake()
    {
        base.Awake();
        lockTransform = transform.Find("Lock");
        unlockTransform = transform.Find("Unlock");
    }
    void Start()
    {

    }

    void Update()
    {

    }

    public override void UnlockItem(bool b)
    {
        canPlace = b;
        // transform.Find searches direct children only, so Lock's parent is this object: unlocking
        // shows the whole slot and locking hides it.
        lockTransform.parent.gameObject.SetActive(b);
    }
}
