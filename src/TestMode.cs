using System;
#if USE_CONSOLE
using LunarConsolePlugin;
#endif
using UnityEngine;


public class TestMode : MonoBehaviour
{
    private static Action addCoinAction;
    private static Action addAdAction;
    private static Action passLevelAction;

    void Start()
    {
#if USE_CONSOLE
        LunarConsole.RegisterAction("Add 1005 Coin", () => { });
        LunarConsole.RegisterAction("Add AD", () => { });
        LunarConsole.RegisterAction("Pass Level", () => { });
#endif

    }
}
