/*
 * Tracks time spent away from the game and offers an offline reward. Start and regaining focus
 * record a login time, and losing focus and quitting record a logout time. On login, if
 * AppStatic.isFocusedGame is false and both guides are finished, an OfflinePanel shows
 * PlayerStatic.GetOfflineTime() once it reaches 30 minutes.
 */
using System;
using UnityEngine;

public class OffLineTimeCounterCom : MonoBehaviour {
	private void Awake () {
		PlayerStatic.ClearGameTime();
		// Survives scene loads so the focus and quit callbacks keep running.
		DontDestroyOnLoad (gameObject);
	}

	private void Start () {
		LoginGame ();
	}

	private void HandleOfflineReward () {
		var player = Mgr.saveMgr.Load<PlayerInfo>();
		if (!SaveStatic.GetIsFinishAdsGuide() || !SaveStatic.GetIsFinishGuide()) {
			return;
		}
		
		TimeSpan realIdleTime = PlayerStatic.GetOfflineTime();
		if (realIdleTime.TotalMinutes >= 30) {
			OfflinePanel offlinePanel = null;
			//如果没有打开
			if (Mgr.uiMgr.Get<OfflinePanel>() == null) {
				offlinePanel = Mgr.uiMgr.Add<OfflinePanel>();
				offlinePanel.ShowReward (realIdleTime);
			}
		}
	}

	private void OnApplicationFocus (bool focus) {
		if (focus) {
			OfflinePanel offlinePanel = Mgr.uiMgr.Get<OfflinePanel> ();
			LoginGame ();
		} else {
			OfflinePanel offlinePanel = Mgr.uiMgr.Get<OfflinePanel> ();
			PlayerStatic.SaveLogoutTime ();
		}
	}

	private void LoginGame () {
		if (!AppStatic.isFocusedGame) {
			PlayerStatic.SaveLoginTime ();
			HandleOfflineReward ();
		}
	}

	private void OnApplicationQuit () {
		PlayerStatic.SaveLogoutTime ();
		gameObject.SetActive(false);
	}
}
