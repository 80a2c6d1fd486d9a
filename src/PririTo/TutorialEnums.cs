/*
 * Tutorial hand gestures and a two-value finish flag, with UnFinish as the default.
 */
namespace PririTo
{
	public enum eTutorialHandType
	{
		Tap,
		SwipeBetween,
		SwipeOut,
	}

	public enum eTutorialState
	{
		UnFinish,
		Finish,
	}
}
