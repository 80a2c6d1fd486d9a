/*
 * A Lua-callable add contract marked GenFlag.No, and a two-field value struct.
 */
using XLua;

namespace Tutorial
{
	[LuaCallCSharp(GenFlag.No)]
	public interface ICalc
	{
		int add(int a, int b);
	}

	public struct Param1
	{
		public int x;
		public string y;
	}
}
