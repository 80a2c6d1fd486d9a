/*
 * Shows the offline-earnings reward. ShowReward computes the amount from owned fireworks and
 * elapsed time, and the two buttons pay it into the saved coins, doubled after a rewarded ad. Init
 * caches the component, registers the button, coin-change and per-frame listeners and adds a mask.
 * Close removes the same listeners and the mask, so the two must stay paired. totalMoney is zero
 * until ShowReward runs, so a payout made before that call adds nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PririTo;

public class OfflinePanel : UIObject
{
    public OfflinePanelCom m_panel;

    /// <summary>
    /// Set only by ShowReward and read by both payout buttons.
    /// </summary>
    long totalMoney;
    float lastCheckADTime;
    bool needCheckAd;
    // 初始化
    public override void Init()
    {
        base.Init();
        m_panel = m_go.GetComponent<OfflinePanelCom>();
        needCheckAd = true;
        // openTime and lastCheckADTime start from this same game time, so the first ad-readiness
        // check comes 0.5 s after opening.
        lastCheckADTime = TimeScaleStatic.inst.GetGameTime();
        AddListener();
        EvtDispatcher.AddListener(Events.OnChangeCoin, OnChangeCoin);
        InitCoinAndLevel(SaveStatic.GetCoin());
        Mgr.uiMgr.AddMask(this);
        openTime = lastCheckADTime;
    }

    private void OnChangeCoin(object[] args)
    {
        // The event's first argument is unboxed straight to long. A value boxed as any other type
        // throws InvalidCastException here.
        long coin = (long)args[0];
        InitCoinAndLevel(coin);
    }

    private void InitCoinAndLevel(long fromCoin)
    {
        // Animates the coin text from fromCoin to the saved total. In Init both values are equal,
        // so no count-up plays.
        CoinTextController.Inst.SetTextAnim(m_panel.CoinText, fromCoin, SaveStatic.GetCoin());
        m_panel.LevelText.text = SaveStatic.GetLevel().ToString();
        m_panel.LevelSlider.value = SaveStatic.GetOwnExperience() / SaveStatic.GetTotalExperience();
        m_panel.CoinPerMinText.text = StringUtils.GetNumStr(GameStatic.CoinPerMin) + "/s";
    }

    public override void Close()
    {
        m_panel.WatchVideoBtn.onClick.RemoveListener(OnClickWatchVideoBtn);
        m_panel.CloseBtn.onClick.RemoveListener(OnClickCloseBtn);
        EvtDispatcher.RemoveListener(Events.OnChangeCoin, OnChangeCoin);
        SupportBehavior.inst.m_onUpdate.Remove(OnUpdate);
        CoinTextController.Inst.RemoveText(m_panel.CoinText);
        Mgr.uiMgr.CloseMask(this);
        base.Close();
    }

    // 添加按钮事件监听
    private void AddListener()
    {
        m_panel.WatchVideoBtn.onClick.AddListener(OnClickWatchVideoBtn);
        m_panel.CloseBtn.onClick.AddListener(OnClickCloseBtn);
        SupportBehavior.inst.m_onUpdate.Add(OnUpdate);
    }

    private void OnClickWatchVideoBtn()
    {
        if (Mgr.adMgr.IsRADReady())
        {
            // Coins are granted and the panel closed only inside the ad callback, as twice the
            // offline amount: totalMoney 6000 adds 12000.
            Mgr.adMgr.ShowRAD((flag) => {
                Mgr.analyMgr.Event("AdOffline");
                SaveStatic.SetCoin(SaveStatic.GetCoin() + totalMoney * 2);
                Mgr.uiMgr.Close<OfflinePanel>(false);
            }, Const.OFFLINE_REWARD_EVT);
        }
        else
        {
            // With no ad ready, the single amount is paid and the panel closes at once.
            SaveStatic.SetCoin(SaveStatic.GetCoin() + totalMoney);
            Mgr.uiMgr.Close<OfflinePanel>(false);
        }
    }

    private float openTime;
    private void OnClickCloseBtn()
    {
        // Clicks within 0.5 s of opening are ignored, so an immediate tap neither collects nor
        // closes.
        if (TimeScaleStatic.inst.GetGameTime() - openTime < 0.5f)
        {
            return;
        }
        SaveStatic.SetCoin(SaveStatic.GetCoin() + totalMoney);
        Mgr.uiMgr.Close<OfflinePanel>(false);
    }

    public void ShowReward(TimeSpan t)
    {
        // Only saved items with id below 5 add their per-minute offline rate.
        List<ItemSave> itemSaveList = SaveStatic.GetItemComDic();
        long everyMinute = 0;
        for (int i = 0; i < itemSaveList.Count; i++)
        {
            if (itemSaveList[i].id < 5)
            {
                everyMinute += SaveStatic.GetFireworkOfflinePerMinu(itemSaveList[i].itemType);
            }
        }
       
        // Mathf works in float and the casts truncate. A rate of 0 becomes the floor of 100. 90.7
        // minutes gives 90, so the total is 9000. Anything past 600 minutes is capped: 20 hours at
        // 100 per minute pays 60000.
        everyMinute = (long)Mathf.Max(100, everyMinute);
        long totalMinute = (long)Mathf.Min((float)t.TotalMinutes, 600);
        totalMoney = everyMinute * totalMinute;
        m_panel.MoneyText.text = StringUtils.GetNumStr(totalMoney);
    }

    private void OnUpdate()
    {
        // Polls ad readiness at most every 0.5 s of game time instead of every frame, and disables
        // the video button while no ad is ready.
        if (needCheckAd && TimeScaleStatic.inst.GetGameTime() - lastCheckADTime > 0.5f)
        {
            lastCheckADTime = TimeScaleStatic.inst.GetGameTime();
            m_panel.WatchVideoBtn.interactable = Mgr.adMgr.IsRADReady();
        }
    }
}
