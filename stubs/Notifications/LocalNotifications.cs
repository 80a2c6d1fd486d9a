// Stand-in for the phone's local-notification service (a device): writes each call to the log.
using UnityEngine;

namespace Notifications
{
    public static class LocalNotifications
    {
        public static void Schedule(string title, string text, long delaySeconds, long repeatSeconds)
        {
            Debug.Log("[Notification] scheduled \"" + title + "\" in " + delaySeconds + "s every " + repeatSeconds + "s");
        }

        public static void ClearAll()
        {
            Debug.Log("[Notification] cleared all");
        }
    }
}
