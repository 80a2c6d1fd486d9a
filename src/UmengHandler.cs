/*
 * Forwards analytics to Umeng. Init starts it with the app key and channel and turns logging on.
 * The two-argument event sends s2 under the attribute key s1.
 */
using System.Collections.Generic;
using UnityEngine;

public class UmengHandler:BaseAnalytics
{
    public override void InitAnalytics(string appId, string channelId, System.Action<eInstallRef, string> installCb)
    {
        Umeng.Analytics.StartWithAppKeyAndChannelId(appId, channelId);
        Umeng.Analytics.SetLogEnabled(true);
    }
    public override void Event(string s1)
    { 
        Umeng.Analytics.Event(s1);
    }

    public override void Event(string s1, string s2)
    {
        Dictionary<string, string> attributes = new Dictionary<string, string>();
        attributes.Add(s1, s2);
        Umeng.Analytics.Event(s1, attributes);
    }
}
