/*
 * Shows the region screen with the shared top bar. Init registers a coin-change listener and two
 * button handlers, and Close removes the same three. The next-region button is enabled once coins
 * reach 100. Clicking it only replays a reminder message, and the close button ignores clicks in
 * the first 0.5 s.
 */
using UnityEngine;
using PririTo;
using UnityEngine.UI;

public class RegionShowPanel : UIObject
{
    public RegionShowPanelCom m_panel;

    // 初始化
    public override void Init()
    {
        base.Init();

        m_panel = m_go.GetComponent<RegionShowPanelCom>();
        EvtDispatcher.AddListener(Events.OnChangeCoin, OnChangeCoin);
        InitCoinAndLevel(SaveStatic.GetCoin());
        InitItemNext();
        m_panel.CloseBtn.onClick.AddListener(OnClickCloseBtn);
        m_panel.ItemNextBtn.onClick.AddListener(OnClickItemNextBtn);
        openTime = TimeScaleStatic.inst.GetGameTime();
    }

    private float openTime;
    private void OnClickCloseBtn()
    {
        if (TimeScaleStatic.inst.GetGameTime() - openTime < 0.5f)
        {
            return;
        }
        // Plays the backwards sound before closing. Early clicks return before this, so they stay
        // silent.
        Mgr.audioMgr.PlayBackwards();
        Mgr.uiMgr.Close<RegionShowPanel>(false);
    }

    private void OnChangeCoin(object[] args)
    {
        long coin = (long)args[0];
        InitCoinAndLevel(coin);
    }

    private void InitCoinAndLevel(long fromCoin)
    {
        CoinTextController.Inst.SetTextAnim(m_panel.CoinText, fromCoin, SaveStatic.GetCoin());
        m_panel.LevelText.text = SaveStatic.GetLevel().ToString();
        m_panel.LevelSlider.value = SaveStatic.GetOwnExperience() / SaveStatic.GetTotalExperience();
        m_panel.CoinPerMinText.text = StringUtils.GetNumStr(GameStatic.CoinPerMin) + "/s";
    }

    private void InitItemNext()
    {
        // This only ever enables the button. Below 100 coins it keeps its prefab state, and it is
        // not re-checked later because OnChangeCoin refreshes only the top bar.
        if (SaveStatic.GetCoin() >= 100)
        {
            m_panel.ItemNextBtn.interactable = true;
        }
    }

    private void OnClickItemNextBtn()
    {
        // Activates the reminder and restarts both tweens from their start, so repeated clicks
        // replay the pop and fade each time.
        m_panel.EnoughSpaceRemind.gameObject.SetActive(true);
        m_panel.RemindImgAnim.DORestart();
        m_panel.RemindTextAnim.DORestart();
        m_panel.EnoughSpaceRemindText.text = Const.REGION_OTHER;
    }

    public override void Close()
    {
        m_panel.CloseBtn.onClick.RemoveListener(OnClickCloseBtn);
        m_panel.ItemNextBtn.onClick.RemoveListener(OnClickItemNextBtn);
        EvtDispatcher.RemoveListener(Events.OnChangeCoin, OnChangeCoin);
        CoinTextController.Inst.RemoveText(m_panel.CoinText);
        base.Close();
    }
}
