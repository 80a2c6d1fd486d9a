/*
 * Confirmation popup for the current firework item. Init masks the UI and fills two sliders and
 * two images from saved data for that item's type and id. The confirm button ignores taps in the
 * first 0.5 s of game time. After that it moves the forced-guide step depending on the step and
 * item type, and it closes the panel in every branch. Close removes the mask and the button
 * listener.
 */
using PririTo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FireworkShowPanel : UIObject
{
    public FireworkShowPanelCom m_panel;
    private float openTime;

    public override void Init()
    {
        base.Init();
        Mgr.audioMgr.PlayUnlock();
        m_panel = m_go.GetComponent<FireworkShowPanelCom>();
        Mgr.uiMgr.AddMask(this);
        m_panel.EnsureBtn.onClick.AddListener(OnClickEnsureBtn);
        ChangeFireworkImg();
        // Opening at guide step 4 raises it to 5. Closing at step 5 lowers it back to 4 and fires
        // OnFinishGuideMerge.
        if (SaveStatic.GetForceGuideStep() == 4)
        {
            SaveStatic.AddForceGuideStep();
        }
        // Game time at opening, read by OnClickEnsureBtn for its 0.5 s tap guard.
        openTime = TimeScaleStatic.inst.GetGameTime();
    }

    private void ChangeFireworkImg()
    {
        ItemType type = SaveStatic.GetCurrentItemType();
        int id = FireworkModel.inst.GetIdWithType(type);
        // Ratio of this id's offline value to the maximum, floored at 0.1; the float casts avoid
        // integer division, e.g. 3 / 60 = 0.05 shows as 0.1.
        m_panel.RevenueSlider.value = Mathf.Max((float)SaveStatic.GetOffline(id) / (float)SaveStatic.GetMaxOffline(), 0.1f);
        float minCd = SaveStatic.GetPlayFireworkMinCd();
        // One minus the cooldown's excess over the minimum, as a fraction of the minimum; e.g.
        // minCd 2, cd 3 gives 0.5, and cd equal to minCd gives 1.
        m_panel.CdSlider.value = 1 - (SaveStatic.GetPlayFireworkCd((int)type) - minCd) / minCd;
        m_panel.NewFireworkImg.overrideSprite = FireworkModel.inst.GetBigSpriteWithId(id);
        // The next firework is id + 1, shown with its shadow sprite.
        m_panel.NextFireworkImg.overrideSprite = FireworkModel.inst.GetShadowSpriteWithId(id + 1);
    }

    public override void Close()
    {
        base.Close();
        Mgr.uiMgr.CloseMask(this);
        m_panel.EnsureBtn.onClick.RemoveListener(OnClickEnsureBtn);
    }

    private void OnClickEnsureBtn()
    {
        if ((TimeScaleStatic.inst.GetGameTime()-openTime) < 0.5f)
        {
            return;
        }
        // Steps 10 and 16 advance only for item types Three and Six respectively; any other type
        // at those steps just closes.
        if (SaveStatic.GetForceGuideStep() == 10)
        {
            ItemType type = SaveStatic.GetCurrentItemType();
            if (type == ItemType.Three)
            {
                SaveStatic.AddForceGuideStep();
                EvtDispatcher.Trigger(Events.OnShowAdsGuide);
            }
        }
        else if (SaveStatic.GetForceGuideStep() == 16)
        {
            ItemType type = SaveStatic.GetCurrentItemType();
            if (type == ItemType.Six)
            {
                SaveStatic.AddForceGuideStep();
                EvtDispatcher.Trigger(Events.OnShowAdsGuide);
            }
        }
        else if (SaveStatic.GetForceGuideStep() == 5)
        {
            // Only step 5, raised from 4 in Init, is lowered back; the result of 4 ends the merge
            // guide.
            SaveStatic.DownForceGuideStep();
            if (SaveStatic.GetForceGuideStep() == 4)
            {
                EvtDispatcher.Trigger(Events.OnFinishGuideMerge);
            }
        }
        // Reached from every branch, including the ones that change no guide step.
        Mgr.uiMgr.Close<FireworkShowPanel>(false);
    }
}
