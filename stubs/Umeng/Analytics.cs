// Stand-in for the Umeng analytics Unity SDK: the calls UmengHandler.cs makes, written to the log.
using System.Collections.Generic;
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Debug.Log("[Umeng] start " + appKey + " " + channelId);
        }

        /// <summary>
        /// This does nothing here; the Umeng SDK turns its own logging on or off.
        /// </summary>
        public static void SetLogEnabled(bool value)
        {
        }

        public static void Event(string eventId)
        {
            Debug.Log("[Umeng] Event " + eventId);
        }

        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            string s = "[Umeng] Event " + eventId;
            foreach (KeyValuePair<string, string> kv in attributes) s += " " + kv.Key + "=" + kv.Value;
            Debug.Log(s);
        }
    }
}
