using System.Collections.Generic;

namespace PririTo
{
    /// <summary>
    /// Starts the analytics handlers (Adjust, Umeng, Bugly) with their keys from Const and hands
    /// every event to each of them.
    /// </summary>
    public class AnalyticsManager : IMgr
    {
        const string CHANNEL_ID = "GooglePlay";
        List<BaseAnalytics> handlers = new List<BaseAnalytics>();

        public void Init()
        {
            AddHandler(new AdjustHandler(), Const.ADJUST_ID);
            AddHandler(new UmengHandler(), Const.UMENG_ID);
            AddHandler(new BuglyHandler(), Const.BUGLY_ID);
        }

        void AddHandler(BaseAnalytics h, string appId)
        {
            h.InitAnalytics(appId, CHANNEL_ID, null);
            handlers.Add(h);
        }

        public bool IsInited()
        {
            return true;
        }

        public bool CanSkip()
        {
            return false;
        }

        public void Dispose()
        {
            handlers.Clear();
        }

        public void Event(string s1)
        {
            for (int i = 0; i < handlers.Count; i++)
            {
                handlers[i].Event(s1);
            }
        }

        public void Event(string s1, string s2)
        {
            for (int i = 0; i < handlers.Count; i++)
            {
                handlers[i].Event(s1, s2);
            }
        }

        /// <summary>
        /// Only the shop's level events pass the bool (always false), next to a value that other
        /// level events send with the two-argument form; no handler takes a third argument, so the
        /// event goes out as that two-argument one.
        /// </summary>
        public void Event(string s1, string s2, bool b)
        {
            Event(s1, s2);
        }
    }
}
