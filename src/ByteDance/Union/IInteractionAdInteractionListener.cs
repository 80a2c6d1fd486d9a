/*
 * Callback contract for a shown interaction ad's click, show and dismiss events, none of which
 * takes arguments.
 */
using UnityEngine;

namespace ByteDance.Union
{
	public interface IInteractionAdInteractionListener
	{
		void OnAdClicked();
		void OnAdShow();
		void OnAdDismiss();
	}
}
