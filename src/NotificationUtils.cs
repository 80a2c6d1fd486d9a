using UnityEngine;
/// <summary>
/// Every method body is empty, so calls neither schedule nor clear any reminder.
/// </summary>
public class NotificationUtils
{
    public NotificationUtils()
    {
    }
    public static void AddNotificationRepeatHourAfterSec(string title, string context, long sec)
    {
    }

    public static void AddNotificationRepeatMinAfterSec(string title, string context, long sec)
    {
    }

    public static void AddNotificationRepeatDayAfterSec(string title, string context, long sec)
    {
    }

    public static void ClearAllNotification()
    {
    }
}
