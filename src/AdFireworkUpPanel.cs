/*
 * Shows a popup that compares a firework with the next one that can be bought and offers a
 * rewarded ad. Init finds the view component, wires both buttons and records the open time.
 * InitFirework fills the two images. Either button reports its outcome through OnWatchVideo and
 * then asks the UI manager to close the panel, and Close unhooks the button handlers.
 */
using System;
using PririTo;
using UnityEngine;

public class AdFireworkUpPanel : UIObject
{
    public AdFireworkUpPanelCom m_panel;

    /// <summary>
    /// Receives true after an ad is watched or false when the panel is dismissed, along with the
    /// firework given to InitFirework.
    /// </summary>
    public Action<bool, Firework> OnWatchVideo;

    private Firework currentFirework;

    private float openTime;

    public override void Init()
    {
        base.Init();
        m_panel = m_go.GetComponent<AdFireworkUpPanelCom>();
        m_panel.WatchVideoBtn.onClick.AddListener(OnClickWatchVideoBtn);
        m_panel.EnsureBtn.onClick.AddListener(OnClickCloseBtn);
        openTime = TimeScaleStatic.inst.GetGameTime();
    }

    public override void Close()
    {
        m_panel.WatchVideoBtn.onClick.RemoveListener(OnClickWatchVideoBtn);
        m_panel.EnsureBtn.onClick.RemoveListener(OnClickCloseBtn);
        base.Close();
    }

    public void InitFirework(Firework firework)
    {
        currentFirework = firework;
        Sprite currentSprite = FireworkModel.inst.GetBigSpriteWithId(firework.id);

        // The second image shows what FireworkModel reports as the next purchasable firework, not
        // something derived from the given firework.
        int nextId = FireworkModel.inst.GetCanBuyFireworkId();
        Sprite nextSprite = FireworkModel.inst.GetSpriteWithId(nextId);

        m_panel.FireworkCurrent.overrideSprite = currentSprite;
        m_panel.FireworkNext.overrideSprite = nextSprite;
    }

    private void OnClickWatchVideoBtn()
    {
        if (Mgr.adMgr.IsRADReady())
        {
            // The callback's bool is not checked, so any call back counts as a completed view;
            // when no ad is ready the click does nothing.
            Mgr.adMgr.ShowRAD((bool b) =>
            {
                Mgr.analyMgr.Event("AdUpFirework");
                if (OnWatchVideo != null) OnWatchVideo(true, currentFirework);
                Mgr.uiMgr.Close<AdFireworkUpPanel>();
            }, Const.LEVELUP_REWARD_EVT);
        }
    }

    private void OnClickCloseBtn()
    {
        // Example: if the panel opened at game time 10.0, a press at 10.3 is ignored and a press
        // at 10.5 closes the panel.
        if (TimeScaleStatic.inst.GetGameTime() - openTime >= 0.5f) {
            if (OnWatchVideo != null) OnWatchVideo(false, currentFirework);
            Mgr.uiMgr.Close<AdFireworkUpPanel>();
        }
    }
}
