// Stand-in for the phone's local-notification service (a device): keeps what is scheduled and
// writes each call to the log.
using System.Collections.Generic;
using UnityEngine;

namespace Notifications
{
    public static class LocalNotifications
    {
        public class Scheduled
        {
            public string title, text;
            public long delaySeconds, repeatSeconds;
        }

        public static readonly List<Scheduled> scheduled = new List<Scheduled>();

        public static void Schedule(string title, string text, long delaySeconds, long repeatSeconds)
        {
            scheduled.Add(new Scheduled { title = title, text = text, delaySeconds = delaySeconds, repeatSeconds = repeatSeconds });
            Debug.Log("[Notification] scheduled \"" + title + "\" in " + delaySeconds + "s every " + repeatSeconds + "s");
        }

        public static void ClearAll()
        {
            scheduled.Clear();
            Debug.Log("[Notification] cleared all");
        }
    }
}
