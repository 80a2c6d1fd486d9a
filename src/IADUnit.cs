/// <summary>
/// Enums for an ad unit's load-to-show states, its ad platform, and the banner edge.
/// </summary>
public enum eADUnitState
{
	WaitToLoad,
	Loading,
	Ready,
	Showing,
}

public enum eADPlatformType
{
	GP,
	Unity,
	Facebook,
	Applovin,
	Any,
}

public enum eBannerADPosition
{
	Top,
	Bottom,
}
