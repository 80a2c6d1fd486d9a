/*
 * Records dates, times and counters for sign-in, rating prompts, ads and the timed buffs.
 * InitDefault stamps the current time on the install, open, leave and ad fields, and clears the
 * counters.
 */
using PririTo;
using System;
using System.Collections.Generic;
/// <summary>
/// 记录与数值强相关的数据
/// </summary>
public class PlayerRecordInfo : BaseSaveInfo
{
    //--------------app状态信息---------------
    public string installGameDate;//安装日期
    public string lastOpenGameDate;
    public string lastLeaveGameDate;//最后一次离开的时间
    //--------------签到---------------
    public string lastSignupDate;//最后一次签到的时间
    public string nextRateUsDate; //下次评论日期
    public bool hasRateUs; //已经评论
    public int signupDays;//签到天数
    public List<int> tutorialRecord;
    public string lastWatchADTime;
    public int rewardVideoWatchedNum;
    public int watchVideoNumToday;
    public bool hasNotification;
    //--------------策划数值相关的信息---------------
    public string lastOpenGameTime;
    public string lastLeaveGameTime;
    public string speedUpBeginTime;
    public float speedUpDurationTime;
    public string addRevenueBeginTime;
    public float addRevenueDurationTime;

    public override void InitDefault()
    {
        // Each field gets its own call, so the stamps come from separate reads of the clock.
        lastLeaveGameDate
           = TimeUtils.GetDateTimeStr();
        installGameDate = TimeUtils.GetDateTimeStr();
        lastOpenGameDate = TimeUtils.GetDateTimeStr();
        lastWatchADTime = TimeUtils.GetDateTimeStr();
        // Both timed buffs start with no begin time and a zero duration.
        speedUpBeginTime = null;
        speedUpDurationTime = 0;
        addRevenueBeginTime = null;
        addRevenueDurationTime = 0;
        // The first rating prompt date is two hours after the save is created.
        nextRateUsDate = TimeUtils.GetDateTimeStr(DateTime.Now.AddHours(2));
        hasRateUs = false;
        // An empty date together with zero days means the player has not signed in yet.
        lastSignupDate = string.Empty;
        signupDays = 0;
        tutorialRecord = new List<int>();
        rewardVideoWatchedNum = 0;
        watchVideoNumToday = 0;
        hasNotification = false;
    }
}
