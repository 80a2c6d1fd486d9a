using UnityEngine;
/// <summary>
/// Hands each reminder (title, text, delay in seconds, repeat interval) and the clearing to the
/// phone's local notification service.
/// </summary>
public class NotificationUtils
{
    public NotificationUtils()
    {
    }
    public static void AddNotificationRepeatHourAfterSec(string title, string content, long sec)
    {
        Notifications.LocalNotifications.Schedule(title, content, sec, 60 * 60);
    }

    public static void AddNotificationRepeatMinAfterSec(string title, string content, long sec)
    {
        Notifications.LocalNotifications.Schedule(title, content, sec, 60);
    }

    public static void AddNotificationRepeatDayAfterSec(string title, string content, long sec)
    {
        Notifications.LocalNotifications.Schedule(title, content, sec, 24 * 60 * 60);
    }

    public static void ClearAllNotification()
    {
        Notifications.LocalNotifications.ClearAll();
    }
}
