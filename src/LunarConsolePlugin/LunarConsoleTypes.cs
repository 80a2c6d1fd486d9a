/*
 * Console plugin types: variable flags and kinds, a change callback, a gesture choice, and
 * delegates for native messages.
 */
using System.Collections.Generic;

namespace LunarConsolePlugin
{
	public enum CFlags
	{
		/// <summary>
		/// Hidden and NoArchive are distinct bits, so they can be combined; None, which is 0, means
		/// neither flag is set.
		/// </summary>
		None = 0,
		Hidden = 2,
		NoArchive = 4,
	}

	public delegate void CVarChangedDelegate(CVar cvar);

	public enum CVarType
	{
		Boolean,
		Integer,
		Float,
		String,
	}

	public enum Gesture
	{
		None,
		SwipeDown,
	}

	internal delegate void LunarConsoleNativeMessageCallback(string message);
	internal delegate void LunarConsoleNativeMessageHandler(IDictionary<string, string> data);
}
