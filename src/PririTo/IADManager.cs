/*
 * Ad manager contract keyed by unit id: readiness checks, banner show and close at an edge, reward
 * video with a bool result callback, and interstitial show.
 */
using System;

namespace PririTo
{
	public interface IADManager : IMgr
	{
		bool IsRewardADReady(string unitId);
		bool IsInterstitialADReady(string unitId);

		void ShowBannerAD(string unitId, eBannerADPosition pos);
		void CloseBannerAD(string unitId);

		void ShowRewardVideoAD(string unitId, Action<bool> cb);
		void ShowInterstitialAD(string unitId);
	}
}
