/*
 * Persists player progress and timing data in one saved PlayerRecordInfo record through static
 * helpers. Every method loads the record from Mgr.saveMgr, then either reads one field or changes
 * fields and saves the whole record back, so this class keeps no state between calls. Date and
 * time fields are stored as strings and converted with TimeUtils when read. Several methods act on
 * the same fields: SaveLoginTime and RecordOpenGame both write the last open time, SaveLogoutTime
 * and RecordLastLeaveGame both write the last leave time, and Signup and CanSignup share one
 * calendar-day test.
 */
using System;

/// <summary>
/// 玩家相关静态数据管理
/// </summary>
public class PlayerStatic
{
    /// <summary>
    /// 看完了一个激励视频
    /// </summary>
    public static void RecordWatchRewardAD()
    {
        // Records one finished rewarded video. The lifetime total always goes up by one, while the
        // per-day count is either reset or increased by comparing calendar dates.
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        // This lifetime total is never reset in this class.
        info.rewardVideoWatchedNum++;
        DateTime preTime = TimeUtils.GetDateTime(info.lastWatchADTime);
        // The first watch on a later calendar day than the last watch starts the daily count again.
        if (preTime.Date < DateTime.Now.Date)
        {
            info.watchVideoNumToday = 1;
        }
        else
        {
            info.watchVideoNumToday++;
        }
        // The previous watch time must be read above before it is overwritten here. If it were
        // written first, every comparison would see today and the daily count would never reset.
        info.lastWatchADTime = TimeUtils.GetDateTimeStr();

        Mgr.saveMgr.Save<PlayerRecordInfo>(info);
    }

    /// <summary>
    /// 上一次观看激励视频的时间
    /// </summary>
    /// <returns></returns>
    public static DateTime GetLastWatchADTime()
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        return TimeUtils.GetDateTime(info.lastWatchADTime);
    }

    /// <summary>
    /// 今天观看激励视频的次数
    /// </summary>
    /// <returns></returns>
    public static int GetTodayWatchRewardADTime()
    {
        // Returns the stored count as is, because the reset to 1 happens only inside
        // RecordWatchRewardAD. After midnight this still reports the previous day's count until
        // the next video is watched.
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        return info.watchVideoNumToday;
    }

    /// <summary>
    /// 设置加速开始时间
    /// </summary>
    /// <param name="n"></param>
    public static void SetSpeedUpBeginTime(string n)
    {
        // The begin time string is stored unchanged, with no parsing or check, and the duration
        // setters below do the same. Callers therefore decide the format and units.
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        info.speedUpBeginTime = n;
        Mgr.saveMgr.Save<PlayerRecordInfo>(info);
    }

    /// <summary>
    /// 获取加速开始时间
    /// </summary>
    /// <returns></returns>
    public static string GetSpeedUpBeginTime()
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        return info.speedUpBeginTime;
    }

    /// <summary>
    /// 设置加速持续时间
    /// </summary>
    /// <param name="t"></param>
    public static void SetSpeedUpDurationTime(float t)
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        info.speedUpDurationTime = t;
        Mgr.saveMgr.Save<PlayerRecordInfo>(info);
    }

    /// <summary>
    /// 获取加速持续时间
    /// </summary>
    /// <returns></returns>
    public static float GetSpeedUpDurationTime()
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        return info.speedUpDurationTime;
    }

    /// <summary>
    /// 设置加成开始时间
    /// </summary>
    /// <param name="n"></param>
    public static void SetAddRevenueBeginTime(string n)
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        info.addRevenueBeginTime = n;
        Mgr.saveMgr.Save<PlayerRecordInfo>(info);
    }

    /// <summary>
    /// 获取加成开始时间
    /// </summary>
    /// <returns></returns>
    public static string GetAddRevenueBeginTime()
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        return info.addRevenueBeginTime;
    }

    /// <summary>
    /// 设置加成持续时间
    /// </summary>
    /// <param name="t"></param>
    public static void SetAddRevenueDurationTime(float t)
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        info.addRevenueDurationTime = t;
        Mgr.saveMgr.Save<PlayerRecordInfo>(info);
    }

    /// <summary>
    /// 获取加成持续时间
    /// </summary>
    /// <returns></returns>
    public static float GetAddRevenueDurationTime()
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        return info.addRevenueDurationTime;
    }

    #region old

    /// <summary>
    /// 游戏到目前为止的安装时间总长度
    /// </summary>
    /// <returns></returns>
    public static int GetInstallDays()
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        DateTime nowTime = DateTime.Now;
        DateTime preTime = TimeUtils.GetDateTime(info.installGameDate);
        TimeSpan sp = TimeUtils.GetTimeSub(nowTime, preTime);
        // Days is the whole-day part of the span, so 1 day and 23 hours since install gives 1.
        return sp.Days;
    }

    /// <summary>
    /// 记录上一次玩游戏的日期
    /// </summary>
    public static void RecordLastLeaveGame()
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        info.lastLeaveGameDate = TimeUtils.GetDateTimeStr();
        Mgr.saveMgr.Save<PlayerRecordInfo>(info);
    }

    /// <summary>
    /// 记录打开游戏的时间
    /// </summary>
    public static void RecordOpenGame()
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        info.lastOpenGameDate = TimeUtils.GetDateTimeStr();
        Mgr.saveMgr.Save<PlayerRecordInfo>(info);
    }

    /// <summary>
    /// 获取第一次安装游戏的时间
    /// </summary>
    /// <returns></returns>
    public static DateTime GetInstallGameDate()
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        return TimeUtils.GetDateTime(info.installGameDate);
    }

    /// <summary>
    /// 玩家登陆
    /// </summary>
    /// <returns></returns>
    public static bool Signup()
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        // True when no sign-up was ever recorded or the last one falls on an earlier calendar
        // date; for example, a sign-up at 23:59 followed by another at 00:01 the next day passes.
        // Only then is the counter raised and the record saved, so a second call on the same day
        // returns false and writes nothing.
        if ((string.IsNullOrEmpty(info.lastSignupDate)) || (TimeUtils.GetDateTime(info.lastSignupDate).Date < DateTime.Now.Date))
        {
            info.lastSignupDate = TimeUtils.GetDateTimeStr();
            info.signupDays++;
            Mgr.saveMgr.Save<PlayerRecordInfo>(info);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 玩家的登陆天数
    /// </summary>
    /// <returns></returns>
    public static int GetSignupDays()
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        return info.signupDays;
    }

    /// <summary>
    /// 玩家是否可以登陆
    /// </summary>
    /// <returns></returns>
    public static bool CanSignup()
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        // Same test as Signup but read-only, so it can be asked any number of times without using
        // up the day's sign-up.
        if (string.IsNullOrEmpty(info.lastSignupDate))
            return true;
        else
            return (TimeUtils.GetDateTime(info.lastSignupDate).Date < DateTime.Now.Date);
    }

    /// <summary>
    /// 保存登陆时间
    /// </summary>
    public static void SaveLoginTime()
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        info.lastOpenGameDate = TimeUtils.GetDateTimeStr();
        Mgr.saveMgr.Save<PlayerRecordInfo>(info);
        // Writes the open time as RecordOpenGame does, and also sets the shared focus flag in
        // AppStatic, which SaveLogoutTime clears.
        AppStatic.isFocusedGame = true;
    }

    /// <summary>
    /// 保存等出时间
    /// </summary>
    public static void SaveLogoutTime()
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        info.lastLeaveGameDate = TimeUtils.GetDateTimeStr();
        Mgr.saveMgr.Save<PlayerRecordInfo>(info);
        AppStatic.isFocusedGame = false;
    }

    /// <summary>
    /// 清除进出游戏时间
    /// </summary>
    public static void ClearGameTime()
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        Mgr.saveMgr.Save<PlayerRecordInfo>(info);
    }

    /// <summary>
    /// 获取玩家离线时间
    /// </summary>
    /// <returns></returns>
    public static TimeSpan GetOfflineTime()
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        DateTime logout = TimeUtils.GetDateTime(info.lastLeaveGameDate);
        DateTime login = TimeUtils.GetDateTime(info.lastOpenGameDate);
        // Passes the open time first and the leave time second, the same order GetInstallDays uses
        // with the current time first. Both times come from the saved record, so the span reflects
        // the last recorded logout and login rather than the current time.
        return TimeUtils.GetTimeSub(login, logout);
    }

    /// <summary>
    /// 获取上一次离开游戏的时间
    /// </summary>
    /// <returns></returns>
    public static TimeSpan GetLastLeaveGameTime()
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        // DateTime.Ticks counts 100-nanosecond intervals since DateTime.MinValue, so the span
        // expresses the stored moment as time elapsed since that point. Two such spans can be
        // subtracted directly.
        return new TimeSpan(TimeUtils.GetDateTime(info.lastLeaveGameDate).Ticks);
    }

    /// <summary>
    /// 获取上一次打开游戏的时间
    /// </summary>
    /// <returns></returns>
    public static TimeSpan GetLastOpenGameTime()
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        return new TimeSpan(TimeUtils.GetDateTime(info.lastOpenGameDate).Ticks);
    }

    /// <summary>
    /// 设置已经RateUs
    /// </summary>
    /// <param name="flag"></param>
    public static void SetHasRateUs(bool flag)
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        info.hasRateUs = flag;
        Mgr.saveMgr.Save<PlayerRecordInfo>(info);
    }

    /// <summary>
    /// 是否RateUs
    /// </summary>
    /// <returns></returns>
    public static bool HasRateUs()
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        return info.hasRateUs;
    }

    /// <summary>
    /// 获取下一次评分时间
    /// </summary>
    /// <returns></returns>
    public static DateTime GetNextRateUsTime()
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        return TimeUtils.GetDateTime(info.nextRateUsDate);
    }

    /// <summary>
    /// 添加上一次评分时间后的时间
    /// </summary>
    /// <param name="h"></param>
    public static void AddRateTimeAfterHour(float h)
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        // The next prompt time counts from now, not from the previously stored value. For example,
        // h = 24 gives the same clock time tomorrow and h = 0.5 gives thirty minutes from now.
        info.nextRateUsDate = TimeUtils.GetDateTimeStr(DateTime.Now.AddHours(h));
        Mgr.saveMgr.Save<PlayerRecordInfo>(info);
    }

    /// <summary>
    /// 是否拥有推送权限
    /// </summary>
    /// <returns></returns>
    public static bool HasNotification()
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        return info.hasNotification;
    }

    /// <summary>
    /// 设置已经拥有推送权限
    /// </summary>
    /// <param name="flag"></param>
    public static void SetNotification(bool flag)
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        info.hasNotification = flag;
        Mgr.saveMgr.Save<PlayerRecordInfo>(info);
    }

    #endregion
}
