/// <summary>
/// UI option enums: progress fill directions, rolling-number stages, rect scale modes, UGUI element
/// kinds, tween in/out effects, match modes, and UI framework choices.
/// </summary>
public enum eProgressDirection
{
	Horizontal_LeftToRight,
	Horizontal_RightToLeft,
	Vertical_TopToBottom,
	Vertical_BottomToTop,
}

/// <summary>
/// Wait is the first member, so it is the default value.
/// </summary>
public enum eRollNumState
{
	Wait,
	Start,
	WaitToStop,
	ReadyToStop,
	StartToStop,
	Stop,
}

public enum eUGUIRectTransformScaleMode
{
	withWidth,
	withHeight,
	both,
	None,
}

public enum eUGUIType
{
	Text,
	Image,
}

public enum eUIEffect
{
	TweenAlphaIn,
	TweenHorizontalIn,
	TweenVerticalIn,
	TweenScaleIn,
	TweenAlphaOut,
	TweenHorizontalOut,
	TweenVerticalOut,
	TweenScaleOut,
}

public enum eUIMatchType
{
	Dock,
	Default,
}

public enum eUIType
{
	NGUI,
	UGUI,
}
