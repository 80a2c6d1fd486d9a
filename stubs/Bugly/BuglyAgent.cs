// Stand-in for Tencent Bugly's BuglyAgent (crash reporting): the calls BuglyHandler.cs makes,
// written to the log (ConfigDebugMode is only compiled for UNITY_IOS / UNITY_ANDROID).
using UnityEngine;

public static class BuglyAgent
{
    public static void InitWithAppId(string appId)
    {
        Debug.Log("[Bugly] InitWithAppId " + appId);
    }

    public static void EnableExceptionHandler()
    {
        Debug.Log("[Bugly] EnableExceptionHandler");
    }
}
