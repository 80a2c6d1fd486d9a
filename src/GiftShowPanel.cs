/*
 * Shows and applies one gift result. Init loads four reward sprites and wires the confirm button.
 * ShowReward grants the gift: coins worth hours of per-minute income, a timed double-revenue buff,
 * an ad-package event, or a speed-up buff. It then sets the matching icon and localized message.
 * AddBuff must come before ShowReward for the buff rewards. The confirm button ignores taps in the
 * first 0.5 s and then closes the panel after triggering OnCloseShowOtherPanel.
 */
using PririTo;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GiftShowPanel : UIObject 
{
    public GiftShowPanelCom m_panel;
    private Sprite coinImg;
    private Sprite doubleImg;
    private Sprite fireworkImg;
    private Sprite speedImg;

    private SpeedUpBuff speedUpBuff;
    private AddRevenueBuff addRevenueBuff;
    private float openTime;

    public override void Init()
    {
        base.Init();
        m_panel = m_go.GetComponent<GiftShowPanelCom>();
        coinImg = Mgr.assetMgr.LoadFromResource<Sprite>(eAssetType.Texture, "Gift/gift_coin");
        doubleImg = Mgr.assetMgr.LoadFromResource<Sprite>(eAssetType.Texture, "Gift/gift_double");
        fireworkImg = Mgr.assetMgr.LoadFromResource<Sprite>(eAssetType.Texture, "Gift/gift_firework");
        speedImg = Mgr.assetMgr.LoadFromResource<Sprite>(eAssetType.Texture, "Gift/gift_speed");//加载资源
        openTime = TimeScaleStatic.inst.GetGameTime();
        m_panel.EnsureBtn.onClick.AddListener(CloseShowReward);
    }

    public void OnAskForCloseTurntableShowGuide(GuidePanel guidePanel)
    {
        // After 0.1 s, makes the confirm button the guide object and finishes the guide step.
        SupportBehavior.inst.AddCbAfter(0.1f, () =>
        {
            guidePanel.AddGuideObject(m_panel.EnsureBtn.gameObject);
            guidePanel.OnFinishAskForCloseTurntableGuide();
        }, false);
    }

    public void AddBuff(SpeedUpBuff s, AddRevenueBuff a)
    {
        speedUpBuff = s;
        addRevenueBuff = a;
    }

    public override void Close()
    {
        m_panel.EnsureBtn.onClick.RemoveListener(CloseShowReward);
        base.Close();
    }

    /// <summary>
    /// Sums offline per-minute income over as many items as there are active launchers, taken from
    /// the end of the saved item list. For example, 3 active launchers and items A, B, C, D sum D,
    /// C and B.
    /// </summary>
    private long JudgePerMinNum()
    {
        bool[] launcherItemArray = SaveStatic.GetLauncherItemArray();
        int count = 0;//追踪状态的处于启动的数量
        for (int i = 0; i < launcherItemArray.Length; i++)
        {
            if (launcherItemArray[i])
            {
                count++;
            }
        }
        List<ItemSave> itemDic = SaveStatic.GetItemComDic();
        List<int> idList = new List<int>();
        for (int i = 0; i < itemDic.Count; i++)
        {
            idList.Add((int)itemDic[i].itemType);
        }
        idList.Reverse();
        // Caps the count at the list size, so more launchers than items cannot index past the end.
        count = idList.Count < count ? idList.Count : count;
        long perMinNum = 0;
        for (int i = 0; i < count; i++)
        {
            perMinNum += SaveStatic.GetFireworkOfflinePerMinu((ItemType)idList[i]);
        }
        return perMinNum;
    }

    public void ShowReward(GiftType sType)//获得礼包
    {
        switch (sType)
        {
            case GiftType.Coin1h://给钱
                m_panel.LevelGoodImg.overrideSprite = coinImg;
                // One hour of income; e.g. 250 per minute gives 15000 coins, and Coin10h gives
                // 150000.
                long coin1h = JudgePerMinNum() * 60;
                SaveStatic.SetCoin(SaveStatic.GetCoin() + coin1h);
                m_panel.MessageTxt.text = Mgr.localizationMgr.GetStr("Get") + StringUtils.GetNumStr(coin1h) + Mgr.localizationMgr.GetStr("Coins");
                break;
            case GiftType.Coin10h://给钱
                m_panel.LevelGoodImg.overrideSprite = coinImg;
                long coin10h = JudgePerMinNum() * 60 * 10;
                SaveStatic.SetCoin(SaveStatic.GetCoin() + coin10h);
                m_panel.MessageTxt.text = Mgr.localizationMgr.GetStr("Get") + StringUtils.GetNumStr(coin10h) + Mgr.localizationMgr.GetStr("Coins");
                break;
            case GiftType.Double30m://双倍礼包
                m_panel.LevelGoodImg.overrideSprite = doubleImg;
                // 1800 seconds at factor 2; Double1h passes 3600.
                addRevenueBuff.GetAddRevenueBuff(1 * 60 * 30f, 2);
                m_panel.MessageTxt.text = Mgr.localizationMgr.GetStr("GiftShowPanel_30Min");
                break;
            case GiftType.Double1h://双倍礼包
                m_panel.LevelGoodImg.overrideSprite = doubleImg;
                addRevenueBuff.GetAddRevenueBuff(1 * 60 * 60f, 2);
                m_panel.MessageTxt.text = Mgr.localizationMgr.GetStr("GiftShowPanel_60Min");
                break;
            case GiftType.Firework4://直接触发广告礼包
                m_panel.LevelGoodImg.overrideSprite = fireworkImg;
                EvtDispatcher.Trigger(Events.OnGetAdPackage);
                m_panel.MessageTxt.text = Mgr.localizationMgr.GetStr("GiftShowPanel_4Fireworks");
                break;
            case GiftType.Speed2m://加速礼包
                m_panel.LevelGoodImg.overrideSprite = speedImg;
                speedUpBuff.GetSpeedUpBuff();
                m_panel.MessageTxt.text = Mgr.localizationMgr.GetStr("GiftShowPanel_Speed");
                break;
        }
        // Resizes the image to the chosen sprite's own size, since the four sprites differ.
        m_panel.LevelGoodImg.SetNativeSize();
    }

    private void CloseShowReward()
    {
        // Ignores taps in the first 0.5 s after opening.
        if ((TimeScaleStatic.inst.GetGameTime() - openTime) < 0.5f)
        {
            return;
        }
        EvtDispatcher.Trigger(Events.OnCloseShowOtherPanel);
        Mgr.audioMgr.PlayBackwards();
        Mgr.uiMgr.Close<GiftShowPanel>(false);
    }
}
