/*
 * Callback contract reporting an interaction ad load as an error or as an InteractionAd.
 */
using UnityEngine;

namespace ByteDance.Union
{
	public interface IInteractionAdListener
	{
		void OnError(int code, string message);
		void OnInteractionAdLoad(InteractionAd ad);
	}
}
