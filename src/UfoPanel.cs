/*
 * Runs the UFO window, which offers a rewarded ad that grants the add-revenue buff and then closes
 * the panel. Init wires the buttons and a per-frame update that checks ad readiness again every
 * 0.5 game-time units. InitAddRevenueBuff has to supply the buff before the ad reward arrives.
 */
using PririTo;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UfoPanel : UIObject
{
    public UfoPanelCom m_panel;
    AddRevenueBuff addRevenueBuff;
    /// <summary>
    /// Init does not set this value, so it starts at 0 and the first readiness check runs once game
    /// time exceeds 0.5.
    /// </summary>
    float lastCheckADTime;
    bool needCheckAd;
    private float openTime;

    public override void Init()
    {
        base.Init();
        m_panel = m_go.GetComponent<UfoPanelCom>();

        AddListener();
        if (!Mgr.adMgr.IsRADReady())
        {
            m_panel.WatchVideoBtn.interactable = false;
        }
        needCheckAd = true;
        openTime = TimeScaleStatic.inst.GetGameTime();
    }

    public void InitAddRevenueBuff(AddRevenueBuff aBuff)
    {
        addRevenueBuff = aBuff;
    }

    #region Listener
    public override void Close()
    {
        base.Close();
    }

    void AddListener()
    {
        m_panel.WatchVideoBtn.onClick.AddListener(OnClickWatchVideoBtn);
        m_panel.CloseBtn.onClick.AddListener(OnClickCloseBtn);
        SupportBehavior.inst.m_onUpdate.Add(OnUpdate);
    }

    void OnUpdate()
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

    void OnClickWatchVideoBtn()
    {
        Mgr.audioMgr.PlayButtonPress();
        if (Mgr.adMgr.IsRADReady())
        {
            Mgr.adMgr.ShowRAD((flag) => 
            {
                Mgr.analyMgr.Event("AdUfo");
                // Grants the buff with the shared duration constant and 5 as its second argument,
                // then closes through the same path as the close button.
                addRevenueBuff.GetAddRevenueBuff(Const.CONST_ADDREVENUEDURATIONTIME, 5);
                OnClickCloseBtn();
            }
            , Const.UFO_REWARD_EVT);
        }
    }

    void OnClickCloseBtn()
    {
        // The 0.5 guard also applies when the ad reward calls this method, so a reward that
        // arrives within 0.5 of opening leaves the panel open.
        if (TimeScaleStatic.inst.GetGameTime() - openTime < 0.5f)
            return;

        // The update hook is removed on this path, because Close itself only calls base.Close.
        SupportBehavior.inst.m_onUpdate.Remove(OnUpdate);

        Mgr.audioMgr.PlayBackwards();
        Mgr.uiMgr.Close<UfoPanel>();
    }

    #endregion

}
