/*
 * Callback contract for reward video: a load error, the loaded ad, and a separate cached notice
 * with no arguments.
 */
using UnityEngine;

namespace ByteDance.Union
{
	public interface IRewardVideoAdListener
	{
		void OnError(int code, string message);
		void OnRewardVideoAdLoad(RewardVideoAd ad);
		void OnRewardVideoCached();
	}
}
