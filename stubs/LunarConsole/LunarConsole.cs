// Stand-in for Lunar Mobile Console (on-device log and action console): the types that
// src/LunarConsolePlugin and src/LunarConsolePluginInternal name (LunarConsole.RegisterAction is
// only compiled with USE_CONSOLE in TestMode.cs).
namespace LunarConsolePlugin
{
    public class CVar
    {
    }
}

namespace LunarConsolePluginInternal
{
    public class CAction
    {
    }
}
