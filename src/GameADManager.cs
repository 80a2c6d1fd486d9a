/*
 * Wraps the base ADManager with fixed ad unit constants from Const. Interstitials are shown on
 * every third TryShowIAD call, and a reward video logs the given analytics event before calling
 * back.
 */
using System;
using System.Collections.Generic;
using PririTo;
using UnityEngine;
 

public class GameADManager : ADManager {

	//插屏广告播放次数
	public int iAdNum;

	public GameADManager(List<string> bns, List<string> ins, List<string> rvs) : base(bns, ins, rvs) {

	}

	/// <summary>
	/// 检查广告
	/// </summary>
	public void TryShowIAD() {
		iAdNum += 1;
		// The counter resets after showing, so calls 3, 6 and 9 show an ad.
		if (iAdNum == 3) {
			ShowIAD();
			iAdNum = 0;
		}
	}

	/// <summary>
	/// 展示插屏广告
	/// </summary>
	public void ShowIAD() {
        ShowInterstitialAD(Const.INTERSTITIAL_AD1);
    }
    /// <summary>
	/// 展示视频广告
	/// </summary>
	public void ShowRAD(Action<bool> cb, string evtName) {
        ShowRewardVideoAD(Const.REWARD_VIDEO_AD1, (flag) => {
			// On a failed or skipped video, cb is never called.
			if (flag) {
				Mgr.analyMgr.Event(evtName);
				cb(flag);
			}
		});
    }

    public bool IsIADReady() {
        return IsInterstitialADReady(Const.INTERSTITIAL_AD1);
    }
    

    public bool IsRADReady() {
        return IsRewardADReady(Const.REWARD_VIDEO_AD1);
    }
}
