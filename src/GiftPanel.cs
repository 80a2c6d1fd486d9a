/*
 * Prize wheel unlocked by a rewarded video. Init wires the buttons and guide events, and OnUpdate
 * polls ad readiness every 0.5 s to toggle the watch button. A watch click plays the video, or
 * skips it in guide mode. Then GetGiftType rolls a weighted gift, GetRotateAngle picks a matching
 * end angle, and the plate tweens there. ShowGiftResult follows 0.5 s later, opening GiftShowPanel
 * and passing on the buffs stored by AddBuff. Guide events from GuidePanel register this panel's
 * buttons as guide objects. At step 20 the saved guide gift is shown with no spin.
 */
using PririTo;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GiftPanel : UIObject
{
    public GiftPanelCom m_panel;

    /// <summary>
    /// Game time of the last readiness poll; with needCheckAd it throttles OnUpdate to one ad check
    /// per 0.5 s.
    /// </summary>
    private float lastCheckADTime;
    private bool needCheckAd;

    private GiftType currentGiftType;
    private SpeedUpBuff speedUpBuff;
    private AddRevenueBuff addRevenueBuff;

    private float angle;
    private GiftPanelLightGroupControlCom giftPanelLightGroupControlCom;

    /// <summary>
    /// In guide mode a watch click spins without playing a video, and the result is saved and
    /// handed on to the guide.
    /// </summary>
    private bool isGuide;
    private bool isReadyForGiftShowGuide;
    private GuidePanel guidePanel;

    private bool isRotate;
    private float openTime;

    public override void Init()
    {
        base.Init();
        m_panel = m_go.GetComponent<GiftPanelCom>();
        AddListener();
        // Sets the starting state; OnUpdate overwrites it once polling runs.
        if (!Mgr.adMgr.IsRADReady())
        {
            m_panel.WatchVideoBtn.interactable = false;
        }
        needCheckAd = true;
        lastCheckADTime = TimeScaleStatic.inst.GetGameTime();
        giftPanelLightGroupControlCom = m_panel.giftPanelLightGroupControlCom;
        giftPanelLightGroupControlCom.ShowAllBlink();
        openTime = lastCheckADTime;
        // Runs 0.6 s after opening, after the guide's first ShowGuide (0.5 s) that would hide the
        // pointer set up here. At guide step 20 it skips the spin and shows the stored guide gift
        // directly.
        SupportBehavior.inst.AddCbAfter(0.6f, () => JudgeGuideGiftShow(), false);
    }

    public void JudgeGuideGiftShow()
    {
        // Sets isGuide so that ShowGiftResult saves the gift type again and passes the guide on to
        // GiftShowPanel's confirm button.
        if (SaveStatic.GetForceGuideStep() == 20)
        {
            currentGiftType = SaveStatic.GetGuideGiftType();
            isGuide = true;
            guidePanel = Mgr.uiMgr.Get<GuidePanel>();
            ShowGiftResult();
        }
    }

    /// <summary>
    /// Stores the buffs that ShowGiftResult forwards; the double-revenue and speed rewards call
    /// into them, so set them before a spin ends.
    /// </summary>
    public void AddBuff(SpeedUpBuff s,AddRevenueBuff a)
    {
        speedUpBuff = s;
        addRevenueBuff = a;
    }

    public override void Close()
    {
        // Unsubscribes the three guide events registered in AddListener.
        EvtDispatcher.RemoveListener(Events.OnAskForTurntableGuide, OnAskForTurntableGuide);
        EvtDispatcher.RemoveListener(Events.OnAskForCloseTurntableShowGuide, OnAskForCloseTurntableShowGuide);
        EvtDispatcher.RemoveListener(Events.OnAskForCloseTurntableGuide, OnAskForCloseTurntableGuide);
        base.Close();
    }

    private void AddListener()
    {
        m_panel.WatchVideoBtn.onClick.AddListener(OnClickWatchVideoBtn);
        m_panel.CloseBtn.onClick.AddListener(OnClickCloseBtn);

        EvtDispatcher.AddListener(Events.OnAskForTurntableGuide, OnAskForTurntableGuide);
        EvtDispatcher.AddListener(Events.OnAskForCloseTurntableShowGuide, OnAskForCloseTurntableShowGuide);
        EvtDispatcher.AddListener(Events.OnAskForCloseTurntableGuide, OnAskForCloseTurntableGuide);
        SupportBehavior.inst.m_onUpdate.Add(OnUpdate);
    }

    private void OnAskForCloseTurntableGuide(object[] args)
    {
        // args[0] must be a GuidePanel, or the cast throws; the close button becomes the guide
        // object and this guide step finishes at once.
        guidePanel = (GuidePanel)args[0];
        guidePanel.AddGuideObject(m_panel.CloseBtn.gameObject);
        guidePanel.OnFinishCloseTurntableGuide();
    }

    private void OnAskForCloseTurntableShowGuide(object[] args)
    {
        guidePanel = (GuidePanel)args[0];
        // Stores the guide panel; the flag set here is not read anywhere else in this class.
        isReadyForGiftShowGuide = true;
    }

    private void OnAskForTurntableGuide(object[] args)
    {
        guidePanel = (GuidePanel)args[0];
        // After 0.1 s, makes the watch button the guide object. It stops ad polling and forces the
        // button interactable, so the guided spin can start even when no ad is ready.
        SupportBehavior.inst.AddCbAfter(0.1f, () =>
        {
            guidePanel.AddGuideObject(m_panel.WatchVideoBtn.gameObject);
            guidePanel.OnFinishAskForTurntableGuide();
            isGuide = true;
            needCheckAd = false;
            m_panel.WatchVideoBtn.interactable = true;
        }, false);
    }

    private void OnUpdate()
    {
        if (needCheckAd)
        {
            // Runs every frame, but reads ad readiness at most once per 0.5 s of game time and
            // only while needCheckAd is true.
            if (TimeScaleStatic.inst.GetGameTime() - lastCheckADTime > 0.5f)
            {
                lastCheckADTime = TimeScaleStatic.inst.GetGameTime();
                m_panel.WatchVideoBtn.interactable = Mgr.adMgr.IsRADReady();
            }
        }
    }

    private void OnClickWatchVideoBtn()
    {
        // Blocks re-entry for the whole spin; OnRotatePlate sets the flag and ShowGiftResult
        // clears it, so a video that is skipped or fails leaves the button live.
        if (isRotate)
        {
            return;
        }
        Mgr.audioMgr.PlayButtonPress();
        // Outside guide mode a click does nothing beyond the sound unless an ad is ready. The
        // callback ignores its bool, so the spin starts whenever ShowRAD invokes it.
        if (!isGuide && Mgr.adMgr.IsRADReady())
        {
            Mgr.adMgr.ShowRAD(delegate (bool flag) {
                Mgr.analyMgr.Event("AdGift");
                OnRotatePlate();
            }, Const.UFO_REWARD_EVT);
        }
        else if (isGuide)
        {
            guidePanel.HideBg();
            OnRotatePlate();
        }
    }

    private void OnClickCloseBtn()
    {
        // Ignores taps in the first 0.5 s after opening.
        if ((TimeScaleStatic.inst.GetGameTime() - openTime) < 0.5f)
        {
            return;
        }
        // Stops the readiness polling added in AddListener before the panel closes.
        SupportBehavior.inst.m_onUpdate.Remove(OnUpdate);
        Mgr.audioMgr.PlayBackwards();
        Mgr.uiMgr.Close<GiftPanel>(false);
        EvtDispatcher.Trigger(Events.OnReadyToGetAdPackage);
    }

    private void OnRotatePlate()//旋转开始
    {
        isRotate = true;
        // Disables the close button's component for the whole spin; ShowGiftResult re-enables it.
        m_panel.CloseBtn.enabled = false;
        giftPanelLightGroupControlCom.ShowOneByOne();
        // Must run before GetRotateAngle, which picks its angle from currentGiftType.
        GetGiftType();
        Vector3 pos = m_panel.GiftPlate.localEulerAngles;
        // Wraps z into [0, 360) before the tween starts from it, e.g. -20 becomes 340.
        pos.z = Mathf.Repeat(pos.z, 360f);
        m_panel.GiftPlate.localEulerAngles = pos;
        angle = GetRotateAngle();
        float time = UnityEngine.Random.Range(3f,5f);
        // FastBeyond360 makes the plate turn through the full target angle, several turns
        // included, instead of the shortest path; the duration is 3 to 5 s.
        Tween t = m_panel.GiftPlate.DORotate(new Vector3(0, 0, angle), time, RotateMode.FastBeyond360).SetEase(Ease.InOutSine);
        t.onComplete = DelayShowGiftResult;
    }

    private void DelayShowGiftResult()
    {
        SupportBehavior.inst.AddCbAfter(0.5f, ShowGiftResult, false);
    }

    private void ShowGiftResult()
    {
        // Resets the spin state and restarts ad polling, which OnAskForTurntableGuide had switched
        // off.
        m_panel.CloseBtn.enabled = true;
        isRotate = false;
        needCheckAd = true;
        giftPanelLightGroupControlCom.ShowAllBlink();
        GiftShowPanel giftShowPanel = Mgr.uiMgr.Add<GiftShowPanel>();
        // The buffs must be passed before ShowReward, which applies the double and speed rewards
        // through them.
        giftShowPanel.AddBuff(speedUpBuff,addRevenueBuff);
        giftShowPanel.ShowReward(currentGiftType);
        if (isGuide)
        {
            guidePanel.ShowBg();
            // Saved so that JudgeGuideGiftShow can show the same gift at guide step 20.
            SaveStatic.SetGuideGiftType(currentGiftType);
            giftShowPanel.OnAskForCloseTurntableShowGuide(guidePanel);
            isGuide = false;
        }
    }

    private void GetGiftType()//中奖概率
    {
        // The integer Range excludes its maximum, so i is 1 to 96 and each value falls in exactly
        // one band: weights 15, 20, 18, 20, 8 and 15 out of 96, e.g. Coin10h about 8.3%.
        int i = UnityEngine.Random.Range(1, 97);
        if (i >= 1 && i <= 15)
        {
            currentGiftType = GiftType.Double1h;
        }
        else if (i >= 16 && i <= 35)
        {
            currentGiftType = GiftType.Coin1h;
        }
        else if (i >= 36 && i <= 53)
        {
            currentGiftType = GiftType.Firework4;
        }
        else if (i >= 54 && i <= 73)
        {
            currentGiftType = GiftType.Double30m;
        }
        else if (i >= 74 && i <= 81)
        {
            currentGiftType = GiftType.Coin10h;
        }
        else if (i >= 82 && i <= 96)
        {
            currentGiftType = GiftType.Speed2m;
        }
    }

    private float GetRotateAngle()
    {
        float angle = 0;
        // r is 3 to 6 extra full turns.
        int r = UnityEngine.Random.Range(3, 7);
        switch (currentGiftType)
        {
            case GiftType.Double1h:
                // Each gift type has its own sector of about 60 degrees, and the landing z modulo
                // 360 falls in that sector; e.g. Coin1h at 45 with r = 4 gives 45 - 1440 = -1395,
                // which is 45 modulo 360.
                angle = UnityEngine.Random.Range(-31f, 30f) - r * 360;
                break;
            case GiftType.Coin1h:
                angle = UnityEngine.Random.Range(31f, 90f) - r * 360;
                break;
            case GiftType.Firework4:
                angle = UnityEngine.Random.Range(91f, 150f) - r * 360;
                break;
            case GiftType.Double30m:
                angle = UnityEngine.Random.Range(151f, 210f) - r * 360;
                break;
            case GiftType.Coin10h:
                angle = UnityEngine.Random.Range(211f, 270f) - r * 360;
                break;
            case GiftType.Speed2m:
                angle = UnityEngine.Random.Range(271f, 330f) - r * 360;
                break;
        }
        return angle;
    }
}
