/*
 * Callback contract reporting a splash ad load as an error or as a SplashAd.
 */
using UnityEngine;

namespace ByteDance.Union
{
	public interface ISplashAdListener
	{
		void OnError(int code, string message);
		void OnSplashAdLoad(SplashAd ad);
	}
}
