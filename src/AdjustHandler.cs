/*
 * Connects the Adjust SDK to the shared analytics interface. InitAnalytics makes sure a single
 * Adjust component exists on a GameObject that survives scene loads, keeps the install callback
 * and starts Adjust in production mode with attribution changes routed to OnAttributionChange.
 * That handler sorts the install into paid or organic and passes it to the stored callback with
 * the campaign name. Events go out under the token that GetEvtName maps from the game's event
 * name.
 */
using UnityEngine;
 
public class AdjustHandler:BaseAnalytics {
    private System.Action<eInstallRef,string> installCallback;
    public override void InitAnalytics(string appId, string channelId, System.Action<eInstallRef, string> installCb)
    {
        // An Adjust component already in the scene is reused; a new one is only created when none
        // is found.
        com.adjust.sdk.Adjust adjInst = UnityEngine.Object.FindObjectOfType<com.adjust.sdk.Adjust>();
        if (adjInst == null)
        {
            GameObject adGo = new GameObject("Adjust");
            UnityEngine.Object.DontDestroyOnLoad(adGo);
            adjInst = adGo.AddComponent<com.adjust.sdk.Adjust>();
        }
        this.installCallback = installCb;
        com.adjust.sdk.AdjustConfig config = new com.adjust.sdk.AdjustConfig(appId, com.adjust.sdk.AdjustEnvironment.Production, false);
        config.setLogLevel(com.adjust.sdk.AdjustLogLevel.Info);
        config.setSendInBackground(true);
        config.setEventBufferingEnabled(false);
        config.setLaunchDeferredDeeplink(true);
        config.setAttributionChangedDelegate(this.OnAttributionChange, "Adjust");
        com.adjust.sdk.Adjust.start(config);
    }

    void OnAttributionChange(com.adjust.sdk.AdjustAttribution attri)
    {
        if(this.installCallback!=null)
        {
            // Paid install (AD) only when a network is reported and its name does not contain
            // "organic" in any case; an empty network counts as organic (GP).
            bool isPaid = !string.IsNullOrEmpty(attri.network) && attri.network.ToLower().IndexOf("organic") < 0;
            this.installCallback(isPaid ? eInstallRef.AD : eInstallRef.GP, attri.campaign);
        }
    }

    public override void Event(string s1)
    {
        // Unlike the two-argument overload, this one does not skip an empty name before tracking.
        com.adjust.sdk.AdjustEvent evt1 = new com.adjust.sdk.AdjustEvent(this.GetEvtName(s1));
        com.adjust.sdk.Adjust.trackEvent(evt1);
    }

    public override void Event(string s1, string s2)
    {
        // GetEvtName returns its input for unknown names, so this only returns early when s1
        // itself is null or empty.
        if (string.IsNullOrEmpty(this.GetEvtName(s1)))
            return;
        com.adjust.sdk.AdjustEvent evt1 = new com.adjust.sdk.AdjustEvent(this.GetEvtName(s1));
        // The partner parameter is keyed by the game's event name s1, not by the mapped token.
        evt1.addPartnerParameter(s1, s2);
        com.adjust.sdk.Adjust.trackEvent(evt1);
    }

    /// <summary>
    /// For example, "SecondDayOpen" returns "kkt7gz", while "Level" has no case and is returned
    /// unchanged.
    /// </summary>
    public override string GetEvtName(string s1) {
        switch (s1) {
            case "SecondDayOpen": return "kkt7gz";
            case "SevenDayOpen": return "xrldpj";
            case "Watch5ADToday": return "2muqnb";
            case "Watch10ADToday": return "dop8c0";
            case "Watch15ADToday": return "fg0duf";
        }

        return s1;
    }
}
