// Stand-in for Lunar Mobile Console (on-device log and action console): the types that
// src/LunarConsolePlugin and src/LunarConsolePluginInternal name, and RegisterAction (TestMode.cs,
// compiled only with USE_CONSOLE). There is no console to show the actions.
using System;

namespace LunarConsolePlugin
{
    public class CVar
    {
    }

    public static class LunarConsole
    {
        public static void RegisterAction(string name, Action action)
        {
        }
    }
}

namespace LunarConsolePluginInternal
{
    public class CAction
    {
    }
}
