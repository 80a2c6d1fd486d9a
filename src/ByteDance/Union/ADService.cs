/*
 * Enums naming ad screen orientations and the kinds of ad slot.
 */
namespace ByteDance.Union
{
	public enum AdOrientation
	{
		Vertical,
		Horizontal
	}

	public enum AdSlotType
	{
		Banner,
		InteractionAd,
		Splash,
		CachedSplash,
		Feed,
		RewardVideo,
		FullScreenVideo,
		DrawFeed
	}
}
