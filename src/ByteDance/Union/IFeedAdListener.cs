/*
 * Callback contract for a feed load: an error, or a read-only list of FeedAd.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
	public interface IFeedAdListener
	{
		void OnError(int code, string message);
		void OnFeedAdLoad(IReadOnlyList<FeedAd> ads);
	}
}
