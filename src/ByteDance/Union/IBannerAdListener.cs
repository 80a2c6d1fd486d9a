/*
 * Callback contract reporting a banner load as an error code and message, or as a BannerAd.
 */
using UnityEngine;

namespace ByteDance.Union
{
	public interface IBannerAdListener
	{
		void OnError(int code, string message);
		void OnBannerAdLoad(BannerAd ad);
	}
}
