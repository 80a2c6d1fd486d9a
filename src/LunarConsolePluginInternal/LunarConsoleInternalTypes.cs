/*
 * Internal console delegates that filter actions, methods and types by returning a bool, plus the
 * argument kinds a persistent listener may take.
 */
using System;
using System.Reflection;

namespace LunarConsolePluginInternal
{
	internal delegate bool CActionFilter(CAction action);

	public delegate bool ListMethodsFilter(MethodInfo method);

	public enum LunarPersistentListenerMode
	{
		Void,
		Bool,
		Int,
		Float,
		String,
		Object,
	}

	public delegate bool ReflectionTypeFilter(Type type);
}
