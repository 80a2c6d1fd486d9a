/*
 * Callback contract for full-screen video: a load error, the loaded ad, and a separate cached
 * notice with no arguments.
 */
using UnityEngine;

namespace ByteDance.Union
{
	public interface IFullScreenVideoAdListener
	{
		void OnError(int code, string message);
		void OnFullScreenVideoAdLoad(FullScreenVideoAd ad);
		void OnFullScreenVideoCached();
	}
}
