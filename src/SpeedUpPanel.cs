/*
 * Runs the speed-up window, which has a rewarded-ad button that grants the speed-up buff, a
 * progress bar for the buff's duration, and coin awards at indexes 0 to 4 that unlock as progress
 * passes steps of 0.2. Init reads the saved per-award flags and wires the awards. On each frame,
 * OnUpdate refreshes progress and award state while the buff is active and polls ad readiness
 * every 0.5 game-time units. Guide events can put the panel into a mode where the ad button is
 * forced on and grants the buff without an ad. AddSpeedUpBuffController has to supply the buff
 * before updates or clicks use it.
 */
using PririTo;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SpeedUpPanel : UIObject
{
    public SpeedUpPanelCom m_panel;

    SpeedUpBuff speedUpBuff;
    List<SpeedUpAwardCom> speedUpAwardList;
    /// <summary>
    /// Saved per-award flags, parallel to speedUpAwardList: true keeps the award visible, and a
    /// claimed award is set to false and saved.
    /// </summary>
    bool[] speedUpAwardNum;
    float currentPercent;
    /// <summary>
    /// While this is true, ad polling is paused and the watch button grants the buff directly.
    /// </summary>
    bool isAdGuide = false;
    float lastCheckADTime;
    bool needCheckAd;
    private float openTime;

    public override void Init()
    {
        base.Init();
        m_panel = m_go.GetComponent<SpeedUpPanelCom>();

        AddListener();
        InitSpeedUpAward();

        // Disables the button at once when no rewarded ad is ready, and OnUpdate checks again
        // later.
        if (!Mgr.adMgr.IsRADReady())
        {
            m_panel.WatchVideoBtn.interactable = false;
        }
        needCheckAd = true;
        // Seeding lastCheckADTime with the open time makes the first poll wait 0.5.
        lastCheckADTime = TimeScaleStatic.inst.GetGameTime();

        openTime = lastCheckADTime;
    }

    void InitSpeedUpAward()
    {
        // GetComponentsInChildren skips inactive objects by default, so only award objects active
        // at this point are collected, in hierarchy order.
        SpeedUpAwardCom[] awardComs = m_panel.MoneyGroupContent.GetComponentsInChildren<SpeedUpAwardCom>();
        speedUpAwardList = new List<SpeedUpAwardCom>();
        for (int i = 0; i < awardComs.Length; i++)
        {
            speedUpAwardList.Add(awardComs[i]);
        }
        speedUpAwardNum = SaveStatic.GetSpeedUpAwardNum();
        // The saved flags have to line up one-to-one with the collected awards, and on a mismatch
        // the awards are left unwired and the method stops.
        if (speedUpAwardNum.Length != speedUpAwardList.Count)
        {
            Debug.LogError("Wrong speedUpAwardNum");
            return;
        }
        for (int i = 0; i < speedUpAwardList.Count; i++)
        {
            speedUpAwardList[i].gameObject.SetActive(speedUpAwardNum[i]);
            speedUpAwardList[i].OnClickMoneyBtnCb = OnClickSpeedUpAwardBtn;
            // Money buttons start disabled, and RefreshAwardState later calls SetCanGet on each
            // award whose threshold has been reached.
            speedUpAwardList[i].moneyBtn.enabled = false;
        }


        long offlinePerMinute = SaveStatic.GetFireworkOfflinePerMinu(SaveStatic.GetCurrentItemType());

        // Award values are fixed multiples of the offline income per minute, and indexes 0 to 4
        // have to exist. For example, 10 per minute gives 200, 300, 500, 700 and 1000.
        speedUpAwardList[0].InitMoneyText(offlinePerMinute * 20);
        speedUpAwardList[1].InitMoneyText(offlinePerMinute * 30);
        speedUpAwardList[2].InitMoneyText(offlinePerMinute * 50);
        speedUpAwardList[3].InitMoneyText(offlinePerMinute * 70);
        speedUpAwardList[4].InitMoneyText(offlinePerMinute * 100);
    }

    /// <summary>
    /// Clears the flag of the first award equal to sAward, adds its money to the saved coins, and
    /// saves the flags so the claimed award stays hidden the next time the panel opens.
    /// </summary>
    void OnClickSpeedUpAwardBtn(SpeedUpAwardCom sAward)
    {
        for (int i = 0; i < speedUpAwardList.Count; i++)
        {
            if (speedUpAwardList[i].Equals(sAward))
            {
                speedUpAwardNum[i] = false;
                break;
            }
        }
        SaveStatic.SetCoin(SaveStatic.GetCoin() + sAward.money);
        SaveStatic.SetSpeedUpAwardNum(speedUpAwardNum);
    }

    public void AddSpeedUpBuffController(SpeedUpBuff sBuff)
    {
        speedUpBuff = sBuff;
    }

    #region Listener

    void AddListener()
    {
        m_panel.WatchVideoBtn.onClick.AddListener(OnClickWatchVideoBtn);
        m_panel.CloseBtn.onClick.AddListener(OnClickCloseBtn);
        EvtDispatcher.AddListener(Events.OnAskForSpeedUpAdsGuide, OnAskForSpeedUpAdsGuide);
        EvtDispatcher.AddListener(Events.OnAskForCloseSpeedUpGuide, OnAskForCloseSpeedUpGuide);
        SupportBehavior.inst.m_onUpdate.Add(OnUpdate);
    }

    private void OnAskForSpeedUpAdsGuide(object[] args)
    {
        // The guide passes itself as the first argument.
        GuidePanel gPanel = (GuidePanel)args[0];
        isAdGuide = true;
        m_panel.WatchVideoBtn.interactable = true;

        // After 0.3, the watch button is handed to the guide as its target, and the guide is told
        // that this step is ready.
        Action callback = () =>
        {
            gPanel.AddGuideObject(m_panel.WatchVideoBtn.gameObject);
            gPanel.OnFinishAskForSpeedUpAdsGuide();
        };
        SupportBehavior.inst.AddCbAfter(0.3f, callback);
    }

    private void OnAskForCloseSpeedUpGuide(object[] args)
    {
        GuidePanel gPanel = (GuidePanel)args[0];
        Action callback = () =>
        {
            gPanel.AddGuideObject(m_panel.CloseBtn.gameObject);
            gPanel.OnFinishAskForCloseSpeedUpGuide();
        };
        // Performs the same hand-off as the ads guide, but with the close button and a delay of
        // 0.1.
        SupportBehavior.inst.AddCbAfter(0.1f, callback);
    }

    void OnUpdate()
    {
        // Progress and awards update only while the buff is set and active; otherwise the bar
        // keeps its last value.
        if (speedUpBuff != null && speedUpBuff.HasBuff())
        {
            RefreshSpeedUpBuffDuration();
            RefreshAwardState();
        }

        // In guide mode, polling stops so that the forced interactable state is not overwritten.
        if (!isAdGuide)
        {
            if (needCheckAd)
            {
                if ((TimeScaleStatic.inst.GetGameTime() - lastCheckADTime) > 0.5f)
                {
                    lastCheckADTime = TimeScaleStatic.inst.GetGameTime();
                    m_panel.WatchVideoBtn.interactable = Mgr.adMgr.IsRADReady();
                }
            }
        }
    }

    void OnClickWatchVideoBtn()
    {
        Mgr.audioMgr.PlayButtonPress();
        if (isAdGuide)
        {
            // In guide mode the buff is granted without an ad, and then the panel returns to
            // normal ad checks.
            speedUpBuff.GetSpeedUpBuff();
            isAdGuide = false;
        }
        else
        {
            if (Mgr.adMgr.IsRADReady())
            {
                // The reward callback does not read flag; it logs the analytics event and grants
                // the buff.
                Mgr.adMgr.ShowRAD((flag) =>
                {
                    Mgr.analyMgr.Event("AdSpeedUp");
                    speedUpBuff.GetSpeedUpBuff();
                }
                , Const.SPEEDUP_REWARD_EVT);
            }
        }
    }

    void RefreshAwardState()
    {
        currentPercent = speedUpBuff.GetSpeedUpDurationTimeFloatPercent();
        // Each threshold is checked on its own, so every award at or below the current percent is
        // set. For example, 0.65 sets awards 0, 1 and 2.
        if (currentPercent >= 0.2f)
        {
            speedUpAwardList[0].SetCanGet();
        }
        if (currentPercent >= 0.4f)
        {
            speedUpAwardList[1].SetCanGet();
        }
        if (currentPercent >= 0.6f)
        {
            speedUpAwardList[2].SetCanGet();
        }
        if (currentPercent >= 0.8f)
        {
            speedUpAwardList[3].SetCanGet();
        }
        if (currentPercent >= 1f)
        {
            speedUpAwardList[4].SetCanGet();
        }
    }

    private void OnClickCloseBtn()
    {
        if (TimeScaleStatic.inst.GetGameTime() - openTime < 0.5f)
            return;

        // The guide event listeners are removed on this path, while Close removes the button and
        // update listeners.
        EvtDispatcher.RemoveListener(Events.OnAskForSpeedUpAdsGuide, OnAskForSpeedUpAdsGuide);
        EvtDispatcher.RemoveListener(Events.OnAskForCloseSpeedUpGuide, OnAskForCloseSpeedUpGuide);
        Mgr.audioMgr.PlayBackwards();
        Mgr.uiMgr.Close<SpeedUpPanel>();
    }

    public override void Close()
    {
        m_panel.WatchVideoBtn.onClick.RemoveListener(OnClickWatchVideoBtn);
        m_panel.CloseBtn.onClick.RemoveListener(OnClickCloseBtn);
        SupportBehavior.inst.m_onUpdate.Remove(OnUpdate);

        base.Close();
    }
    #endregion

    void RefreshSpeedUpBuffDuration()
    {
        m_panel.ProgressText.text = speedUpBuff.GetSpeedUpDurationTimeStr();
        // currentPercent is read here and read again in RefreshAwardState, which OnUpdate runs
        // right after this.
        currentPercent = speedUpBuff.GetSpeedUpDurationTimeFloatPercent();
        m_panel.ProgressImg.fillAmount = currentPercent;
    }

}
