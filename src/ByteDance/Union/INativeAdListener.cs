/*
 * Callback contract for native ad loads; success passes a raw AndroidJavaObject list alongside a
 * NativeAd.
 */
using UnityEngine;

namespace ByteDance.Union
{
	public interface INativeAdListener
	{
		void OnError(int code, string message);
		void OnNativeAdLoad(AndroidJavaObject list, NativeAd ad);
	}
}
