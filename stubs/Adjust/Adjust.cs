// Stand-in for the Adjust Unity SDK (v4, namespace com.adjust.sdk): the members AdjustHandler.cs
// calls. start and trackEvent are written to the log; no attribution arrives (no server).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.adjust.sdk
{
    public enum AdjustEnvironment { Production = 1 }

    public enum AdjustLogLevel { Info = 3 }

    public class AdjustAttribution
    {
        public string network { get; }
        public string campaign { get; }
    }

    public class AdjustConfig
    {
        internal string appToken;
        internal AdjustEnvironment environment;

        /// <summary>
        /// allowSuppressLogLevel is ignored here, whereas the Adjust SDK keeps it in the config.
        /// </summary>
        public AdjustConfig(string appToken, AdjustEnvironment environment, bool allowSuppressLogLevel)
        {
            this.appToken = appToken;
            this.environment = environment;
        }

        /// <summary>
        /// These setters discard their value here, whereas the Adjust SDK stores each one in the
        /// config it reads on start.
        /// </summary>
        public void setLogLevel(AdjustLogLevel logLevel) { }
        public void setSendInBackground(bool sendInBackground) { }
        public void setEventBufferingEnabled(bool eventBufferingEnabled) { }
        public void setLaunchDeferredDeeplink(bool launchDeferredDeeplink) { }
        public void setAttributionChangedDelegate(Action<AdjustAttribution> attributionChangedDelegate, string sceneName = "Adjust") { }
    }

    public class AdjustEvent
    {
        internal string eventToken;
        internal List<string> partnerList = new List<string>(); // key, value, key, value, ...

        public AdjustEvent(string eventToken)
        {
            this.eventToken = eventToken;
        }

        public void addPartnerParameter(string key, string value)
        {
            partnerList.Add(key);
            partnerList.Add(value);
        }
    }

    public class Adjust : MonoBehaviour
    {
        public static void start(AdjustConfig adjustConfig)
        {
            Debug.Log("[Adjust] start " + adjustConfig.appToken + " " + adjustConfig.environment);
        }

        public static void trackEvent(AdjustEvent adjustEvent)
        {
            string s = "[Adjust] trackEvent " + adjustEvent.eventToken;
            for (int i = 0; i < adjustEvent.partnerList.Count; i += 2) s += " " + adjustEvent.partnerList[i] + "=" + adjustEvent.partnerList[i + 1];
            Debug.Log(s);
        }
    }
}
