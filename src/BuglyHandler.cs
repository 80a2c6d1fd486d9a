using UnityEngine;

public class BuglyHandler:BaseAnalytics
{
    public override void InitAnalytics(string appId, string channelId, System.Action<eInstallRef, string> installCb)
    {
#if UNITY_IOS
        BuglyAgent.ConfigDebugMode(true);
#elif UNITY_ANDROID
        BuglyAgent.ConfigDebugMode(false);
#endif
        BuglyAgent.InitWithAppId(appId);
        BuglyAgent.EnableExceptionHandler();
    }
}
