/*
 * Callback contract for a draw-feed load: an error, or a read-only list of DrawFeedAd.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
	public interface IDrawFeedAdListener
	{
		void OnError(int code, string message);
		void OnDrawFeedAdLoad(IReadOnlyList<DrawFeedAd> ads);
	}
}
