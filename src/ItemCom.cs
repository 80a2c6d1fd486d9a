/*
 * Controls one item's visuals and movement inside a slot. Awake looks up child objects by path,
 * hooks up the package button and subscribes to three EvtDispatcher events. Each handler checks
 * that the event names this item before acting, and OnDestroy unsubscribes all three. In package
 * mode the normal view is hidden, the package button shown and dragging turned off, until an
 * OnClickPackageFirework event for this transform restores it. ReturnBack makes Update glide the
 * item back, optionally playing the ChangePos animation on the way.
 */
using UnityEngine;
using DG.Tweening;
using PririTo;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ItemCom : MonoBehaviour
{
    public Item ownItem;
    public IItemContainer belongTo;
    private bool canReturnBack;
    private bool canShowChangePos;
    private Transform cdObj;
    private Image cdImg;
    private Animator animator;
    private DragMe dragMeCom;
    public System.Action<ItemCom> PlayMergeEffect;
    public System.Action<ItemCom> PlayGetExperienceEffect;
    public bool isPackage;
    private Transform normal;
    private Button fireworkPackage;
    private Animator fireworkPackageAnimator;
    public GameObject getRayCastObj;
    /// <summary>
    /// Dragging is switched off by disabling DragMe; Unity's event system does not deliver pointer
    /// events to disabled behaviours.
    /// </summary>
    public void BecomePackage()
    {
        isPackage = true;
        normal.gameObject.SetActive(false);
        fireworkPackage.gameObject.SetActive(true);
        SetDrag(false);
    }
    void Awake()
    {
        cdObj = transform.Find("Normal/Cd");
        cdImg = transform.Find("Normal/Cd/CdImg").GetComponent<Image>();
        normal = transform.Find("Normal");
        fireworkPackage = transform.Find("FireworkPackage").GetComponent<Button>();
        fireworkPackage.onClick.AddListener(OnClickFireworkPackage);
        fireworkPackageAnimator = transform.Find("FireworkPackage").GetComponent<Animator>();
        normal.gameObject.SetActive(true);
        // This must happen before the next line: GetComponentInChildren skips inactive objects, so
        // the package's Animator is not picked as animator.
        fireworkPackage.gameObject.SetActive(false);
        animator = GetComponentInChildren<Animator>();
        dragMeCom = GetComponent<DragMe>();
        EvtDispatcher.AddListener(Events.OnMergeChangeImg, OnMergeChangeImg);
        EvtDispatcher.AddListener(Events.OnShowGetExperienceEff, OnShowGetExperienceEff);
        EvtDispatcher.AddListener(Events.OnClickPackageFirework, OnFinishShake);
    }

    private void OnClickFireworkPackage()
    {
        fireworkPackageAnimator.SetBool("canShake",true);
    }
    /// <summary>
    /// Only args[0], the transform of the clicked package, is read; every ItemCom receives the
    /// event, and only the matching one leaves package mode.
    /// </summary>
    private void OnFinishShake(object[] args)
    {
        Transform itemTransform = (Transform)args[0];
        if (itemTransform.Equals(transform))
        {
            normal.gameObject.SetActive(true);
            fireworkPackage.gameObject.SetActive(false);
            isPackage = false;
            SetDrag(true);
        }
    }

    private void OnMergeChangeImg(object[] args)
    {
        ItemCom itemCom = (ItemCom)args[0];
        if (itemCom.Equals(this))
        {
            ItemFactory.ChangeItemImg(this);
            PlayMergeEffect?.Invoke(this);
        }
    }

    private void OnShowGetExperienceEff(object[] args)
    {
        ItemCom itemCom = (ItemCom)args[0];
        if (itemCom.Equals(this))
        {
            ItemFactory.ChangeItemImg(this);
            PlayGetExperienceEffect?.Invoke(this);
        }
    }

    void Start()
    {
         
    }
    public GameObject GetCdObj()
    {
        return cdObj.gameObject;
    }

    public Image GetCdImg()
    {
        return cdImg;
    }

    public void SetDrag(bool b)
    {
        dragMeCom.enabled = b;
    }

    public void SetScale(bool b)
    {
        animator.SetBool("ScaleMin", b);
    }

    public void SetDown()
    {
        fireworkPackageAnimator.SetBool("Fall", true);
    }
    void Update()
    {
        if (canReturnBack)
        {
            // Each frame closes deltaTime × 10 of the remaining gap. At 60 frames per second that
            // is about one sixth, so a 300-unit gap shrinks to 250, then to about 208.
            transform.localPosition = Vector3.Lerp(transform.localPosition, returnPos, TimeScaleStatic.inst.GetGameTimeDeltaTime() * 10);
            // ChangePos plays on the first frame of a return, and only if ShowChangePosAnim was
            // called; a request made while the item is not returning waits for the next
            // ReturnBack.
            if (canShowChangePos)
            {
                ShowChangeTwoItemComPosAnim();
                canShowChangePos = false;
            }
            // Within 3 units the item snaps to ownItem.itemPosition rather than returnPos, and the
            // return ends.
            if (Vector3.Distance(transform.localPosition, returnPos) < 3)
            {
                transform.localPosition = ownItem.itemPosition;
                canReturnBack = false;
            }
        }
    }

    private Vector3 returnPos;
    public void ReturnBack(Vector3 pos)
    {
        canReturnBack = true;
        returnPos = pos;
    }

    public void ShowChangePosAnim()
    {
        canShowChangePos = true;
    }

    private void ShowChangeTwoItemComPosAnim()
    {
        animator.SetBool("ChangePos", true);
    }

    public void ShowMergeAnimation()
    {
        animator.SetBool("CanMerge", true);
    }

    void OnDestroy()
    {
        EvtDispatcher.RemoveListener(Events.OnMergeChangeImg, OnMergeChangeImg);
        EvtDispatcher.RemoveListener(Events.OnShowGetExperienceEff, OnShowGetExperienceEff);
        EvtDispatcher.RemoveListener(Events.OnClickPackageFirework, OnFinishShake);
    }
}
