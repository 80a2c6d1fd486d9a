/*
 * Shows the reward screen after the player levels up, and grants the rewards as soon as it opens.
 * Init wires the two buttons and calls ShowReward. ShowReward looks up the reward for the saved
 * level, credits empty items, launcher items and any coins to the save, and passes the item counts
 * to ShowAnim for staggered reveal animations. The coin amount comes from GetNormalCoin and is
 * kept in normalCoin so the video button can credit the same sum again. Close unhooks the buttons
 * and cancels pending animation callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using PririTo;
using System;
using System.Collections.Generic;

public class LevelUpPanel : UIObject
{
    public LevelUpPanelCom m_panel;
    private LevelUpReward levelUpReward;
    /// <summary>
    /// Coin reward computed by GetNormalCoin. It is credited once when the panel opens and once
    /// more after a watched video.
    /// </summary>
    private long normalCoin;
    /// <summary>
    /// Game time when Init finished. OnClickEnsureBtn uses it to ignore the close button for the
    /// first half second.
    /// </summary>
    private float openTime;
    public override void Init()
    {
        base.Init();
        Mgr.audioMgr.PlayLevelUp();
        m_panel = m_go.GetComponent<LevelUpPanelCom>();
        m_panel.EnsureBtn.onClick.AddListener(OnClickEnsureBtn);
        m_panel.WatchVideoBtn.onClick.AddListener(OnClickWatchVideoBtn);
        ShowReward();
        openTime = TimeScaleStatic.inst.GetGameTime();
    }
    private void ShowReward()
    {
        int level = SaveStatic.GetLevel();
        Mgr.analyMgr.Event("PlayerUpgradeLevel", SaveStatic.GetLevel().ToString());
        m_panel.LevelUpTxt.text = level.ToString();
        levelUpReward = ChapterModel.GetLevelUpRewardById(level);
        int emptyItemNum = levelUpReward.emptyNum;
        int launcherItemNum = levelUpReward.launcherNum;
        if (levelUpReward.emptyNum == 0)
        {
            m_panel.ItemReward.gameObject.SetActive(false);
        }
        if (levelUpReward.launcherNum == 0)
        {
            m_panel.LauncherReward.gameObject.SetActive(false);
        }
        // moneyNum only switches the coin reward on or off. The amount credited is not moneyNum
        // but the value from GetNormalCoin.
        if (levelUpReward.moneyNum != 0)
        {
            GetNormalCoin();
            m_panel.WatchVideoBtn.gameObject.SetActive(true);
            m_panel.MoneyReward.gameObject.SetActive(true);
            m_panel.MoneyRewardText.text = StringUtils.GetNumStr(normalCoin);
            SaveStatic.SetCoin(SaveStatic.GetCoin() + normalCoin);
        }
        else
        {
            m_panel.WatchVideoBtn.gameObject.SetActive(false);
            m_panel.MoneyReward.gameObject.SetActive(false);
        }
        m_panel.ItemRewardNumText.text = "+" + levelUpReward.emptyNum;
        m_panel.LauncherRewardNumText.text = "+" + levelUpReward.launcherNum;
        // Items are added to the save when the panel opens, not on confirm, so they are kept
        // however the panel is later closed.
        SaveStatic.AddEmptyItemArray(levelUpReward.emptyNum);
        SaveStatic.AddLauncherItemArray(levelUpReward.launcherNum);
        ShowAnim(emptyItemNum, launcherItemNum);
    }
    private void OnClickWatchVideoBtn()
    {
        if (Mgr.adMgr.IsRADReady())
        {
            // The callback credits normalCoin a second time, so watching the video doubles the
            // coin reward, and then it closes the panel.
            Mgr.adMgr.ShowRAD(delegate (bool flag)
            {
                Mgr.analyMgr.Event("AdLevelUpCoin");
                SaveStatic.SetCoin(SaveStatic.GetCoin() + normalCoin);
                Mgr.uiMgr.Close<LevelUpPanel>(false);
            },Const.LEVELUP_REWARD_EVT);
        }
    }
    /// <summary>
    /// The coin reward equals five minutes of offline income from the last fireworks in the item
    /// list, one per filled launcher slot. Example: launcher array [true,false,true] gives 2, and
    /// item types [1,3,4] reversed are [4,3,1], so the result is 5 × (rate of type 4 + rate of type
    /// 3). The count is capped at the list length, and with no filled slot the result is 0.
    /// </summary>
    private void GetNormalCoin()
    {
        bool[] launcherItemArray = SaveStatic.GetLauncherItemArray();
        int launcherItemNum = 0;
        for (int i = 0; i < launcherItemArray.Length; i++)
        {
            if (launcherItemArray[i])
            {
                launcherItemNum++;
            }
        }
        var fireworkList = SaveStatic.GetItemComDic();
        List<int> fireworkTypeList = new List<int>();
        for (int i = 0; i < fireworkList.Count; i++)
        {
            fireworkTypeList.Add((int)fireworkList[i].itemType);
        }
        fireworkTypeList.Reverse();
        launcherItemNum = fireworkTypeList.Count < launcherItemNum ? fireworkTypeList.Count : launcherItemNum;
        long normalCoinTemp = 0;
        for (int i = 0; i < launcherItemNum; i++)
        {
            normalCoinTemp += SaveStatic.GetFireworkOfflinePerMinu((ItemType)fireworkTypeList[i]) * 5;
        }
        normalCoin = normalCoinTemp;
    }

    /// <summary>
    /// With one kind of reward, its animator is hidden and then replayed at once. With both kinds,
    /// items appear after 0.3 s and launchers after 0.8 s, so they pop in one after the other. When
    /// both counts are zero nothing is animated, since ShowReward already hid both groups.
    /// </summary>
    private void ShowAnim(int emptyItemNum, int launcherItemNum)
    {
        if (emptyItemNum == 0 && launcherItemNum != 0)
        {
            m_panel.LauncherRewardAnimator.gameObject.SetActive(false);
            ShowLauncherRewardAnimator();
        }
        else if (emptyItemNum != 0 && launcherItemNum == 0)
        {
            m_panel.ItemRewardAnimator.gameObject.SetActive(false);
            ShowItemRewardAnimator();
        }
        else if (emptyItemNum != 0 && launcherItemNum != 0)
        {
            m_panel.ItemRewardAnimator.gameObject.SetActive(false);
            SupportBehavior.inst.AddCbAfter(0.3f, ShowItemRewardAnimator);
            m_panel.LauncherRewardAnimator.gameObject.SetActive(false);
            SupportBehavior.inst.AddCbAfter(0.8f, ShowLauncherRewardAnimator);
        }
    }

    private void ShowLauncherRewardAnimator()
    {
        m_panel.LauncherRewardAnimator.gameObject.SetActive(true);
        m_panel.LauncherRewardAnimator.Play("Scale");
    }

    private void ShowItemRewardAnimator()
    {
        m_panel.ItemRewardAnimator.gameObject.SetActive(true);
        m_panel.ItemRewardAnimator.Play("Scale");
    }

    private void OnClickEnsureBtn()
    {
        // Clicks within 0.5 s of game time after opening are ignored, so a tap right after the
        // panel appears does not close it at once.
        if (TimeScaleStatic.inst.GetGameTime() - this.openTime < 0.5f) { return; }
        Mgr.uiMgr.Close<LevelUpPanel>(false);
    }
    public override void Close()
    {
        base.Close();
        m_panel.EnsureBtn.onClick.RemoveListener(OnClickEnsureBtn);
        m_panel.WatchVideoBtn.onClick.RemoveListener(OnClickWatchVideoBtn);
        // Cancels the delayed reveals that ShowAnim may have queued, so they don't run against a
        // closed panel.
        SupportBehavior.inst.RemoveCb(ShowItemRewardAnimator);
        SupportBehavior.inst.RemoveCb(ShowLauncherRewardAnimator);
    }
}
