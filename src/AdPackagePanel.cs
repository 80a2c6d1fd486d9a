/*
 * Shows a rewarded-video offer panel that enables its watch button only while an ad is ready,
 * polling readiness every half second of game time. Watching an ad fires the reward events and
 * closes the panel. The close button is ignored for the first half second after opening.
 */
using PririTo;
using UnityEngine.UI;

public class AdPackagePanel : UIObject
{
	public AdPackagePanelCom m_panel;

	private float lastCheckADTime;

	private bool needCheckAd;

	private float openTime;

	public override void Init()
	{
		base.Init();
		m_panel = m_go.GetComponent<AdPackagePanelCom>();
		AddListener();
		if (!Mgr.adMgr.IsRADReady())
		{
			m_panel.WatchVideoBtn.interactable = false;
		}
		needCheckAd = true;
		lastCheckADTime = TimeScaleStatic.inst.GetGameTime();
		// Polling and the close guard both start counting from opening time.
		openTime = lastCheckADTime;
	}

	public override void Close()
	{
		// Undoes every registration made in AddListener, so OnUpdate stops touching m_panel once
		// the panel closes.
		m_panel.WatchVideoBtn.onClick.RemoveListener(OnClickWatchVideoBtn);
		m_panel.CloseBtn.onClick.RemoveListener(OnClickCloseBtn);
		SupportBehavior.inst.m_onUpdate.Remove(OnUpdate);
		base.Close();
	}

	private void AddListener()
	{
		m_panel.WatchVideoBtn.onClick.AddListener(OnClickWatchVideoBtn);
		m_panel.CloseBtn.onClick.AddListener(OnClickCloseBtn);
		SupportBehavior.inst.m_onUpdate.Add(OnUpdate);
	}

	private void OnUpdate()
	{
		// For example, if the panel opens at 10.0, the first recheck happens once game time passes
		// 10.5.
		if (needCheckAd && TimeScaleStatic.inst.GetGameTime() - lastCheckADTime > 0.5f)
		{
			lastCheckADTime = TimeScaleStatic.inst.GetGameTime();
			m_panel.WatchVideoBtn.interactable = Mgr.adMgr.IsRADReady();
		}
	}

	private void OnClickWatchVideoBtn()
	{
		Mgr.audioMgr.PlayButtonPress();
		if (Mgr.adMgr.IsRADReady())
		{
			// Once the ad finishes, the callback fires both events and closes this panel.
			Mgr.adMgr.ShowRAD(delegate(bool flag)
			{
				Mgr.analyMgr.Event("AdFourFirework");
				EvtDispatcher.Trigger(Events.OnGetAdPackage);
				EvtDispatcher.Trigger(Events.OnReadyToGetAdPackage);
				Mgr.uiMgr.Close<AdPackagePanel>();
			}, Const.UFO_REWARD_EVT);
		}
	}

	private void OnClickCloseBtn()
	{
		// For example, if the panel opens at 10.0, a click at 10.3 does nothing.
		if (TimeScaleStatic.inst.GetGameTime() - openTime >= 0.5f)
		{
			SupportBehavior.inst.m_onUpdate.Remove(OnUpdate);
			Mgr.audioMgr.PlayBackwards();
			Mgr.uiMgr.Close<AdPackagePanel>();
			EvtDispatcher.Trigger(Events.OnReadyToGetAdPackage);
		}
	}
}
