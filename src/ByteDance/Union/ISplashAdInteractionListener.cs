/*
 * Callback contract for a splash ad's click and show events, both carrying an int type, plus skip
 * and time-over events.
 */
using UnityEngine;

namespace ByteDance.Union
{
	public interface ISplashAdInteractionListener
	{
		void OnAdClicked(int type);
		void OnAdShow(int type);
		void OnAdSkip();
		void OnAdTimeOver();
	}
}
