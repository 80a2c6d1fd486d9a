using System;
using System.Globalization;

/// <summary>
/// Date strings for saves: one fixed, culture-independent format, so a saved string reads back the
/// same in any culture.
/// </summary>
public static class TimeUtils
{
    const string FORMAT = "yyyy-MM-dd HH:mm:ss";

    public static string GetDateTimeStr()
    {
        return GetDateTimeStr(DateTime.Now);
    }

    public static string GetDateTimeStr(DateTime t)
    {
        return t.ToString(FORMAT, CultureInfo.InvariantCulture);
    }

    public static DateTime GetDateTime()
    {
        return DateTime.Now;
    }

    /// <summary>
    /// A null or empty string (no time saved yet, e.g. no buff running) gives DateTime.MinValue,
    /// which reads as long past.
    /// </summary>
    public static DateTime GetDateTime(string s)
    {
        if (string.IsNullOrEmpty(s))
        {
            return DateTime.MinValue;
        }
        return DateTime.ParseExact(s, FORMAT, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// a minus b: callers pass the later moment first, so a span that has run out is negative.
    /// </summary>
    public static TimeSpan GetTimeSub(DateTime a, DateTime b)
    {
        return a - b;
    }
}
