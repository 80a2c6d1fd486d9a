/*
 * A tutorial overlay panel with an animated hand that passes pointer click, down and up events to
 * optional callbacks. Init adds a mask for the panel and hooks up the event layer, and Close
 * removes the mask before the base close. The companion MonoBehaviour finds the hand image, hand
 * container and event layer by child path in Awake, so the prefab must keep those names and paths.
 */
using UnityEngine;
using System;
using PririTo;
using DG.Tweening;

public class TutorialHandPanel : UIObject
{
    public TutorialHandPanelCom m_panel;
    public Action onClick;
    public Action onClickDown;
    public Action onClickUp;

    public override void Init()
    {
        base.Init();
        Mgr.uiMgr.AddMask(this);
        this.m_panel = m_go.GetComponent<TutorialHandPanelCom>();
        this.m_panel.evtTrigger.onPointerClick = OnClick;
        this.m_panel.evtTrigger.onPointerDown = OnPointerDown;
        this.m_panel.evtTrigger.onPointerUp = OnPointerUp;
    }

    public override void Close()
    {
        Mgr.uiMgr.CloseMask(this);
        base.Close();
    }



    public void WaveFromTo(Vector3 p1, Vector3 p2, LoopType loopType)
    {
        this.m_panel.handContainer.transform.localPosition = p1;
        // Loops without end (-1) at 2 seconds per leg, and the loop type decides whether the hand
        // returns or restarts.
        Tweener tw = this.m_panel.handContainer.transform.DOLocalMove(p2, 2.0f);
        tw.SetLoops(-1, loopType);
    }

    public void Click(Vector3 p1)
    {
        this.m_panel.handContainer.transform.localPosition = p1;
        // Pulses the hand's scale to 1.5 over one second and back, without end.
        Tweener tw = this.m_panel.handContainer.transform.DOScale(1.5f, 1.0f);
        tw.SetLoops(-1, LoopType.Yoyo);
    }

    public Vector3 GetHandPos()
    {
        // Local position of the container, in the same space that WaveFromTo and Click set.
        return this.m_panel.handContainer.localPosition;
    }

    void OnClick()
    {
        if (this.onClick != null)
        {
            onClick();
        }
    }

    void OnPointerDown()
    {
        if (this.onClickDown != null)
        {
            onClickDown();
        }
    }

    void OnPointerUp()
    {
        if (this.onClickUp != null)
        {
            onClickUp();
        }
    }


}


public class TutorialHandPanelCom : MonoBehaviour
{
    public UnityEngine.UI.Image HandImg;
    public Transform handContainer;
    public UGUIEventTriggerCom evtTrigger;


    void Awake()
    {
        // Find returns null for a missing path, and GetComponent on it then throws.
        this.HandImg = transform.Find("Container/HandContainer/HandImg").GetComponent<UnityEngine.UI.Image>();
        this.handContainer = transform.Find("Container/HandContainer");
        this.evtTrigger = transform.Find("EvtLayer").GetComponent<UGUIEventTriggerCom>();

    }


}
