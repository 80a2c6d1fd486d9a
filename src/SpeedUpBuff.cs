/*
 * Keeps a timed speed-up buff whose start-time string and duration in seconds live in
 * PlayerStatic, so the buff carries over between sessions. Each grant adds
 * Const.CONST_SPEEDUPDURATIONTIME to the duration, and only the first sets the start. The buff
 * ends when start plus duration is past; that clears both values and raises
 * Events.OnShowSpeedUpBuff with false.
 */
using UnityEngine;

public class SpeedUpBuff : MonoBehaviour
{
    private bool hasBuff;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Checks for expiry each frame only while the buff is on; HasBuff picks up a buff still
        // running from saved data.
        if (hasBuff){
            RefreshSpeedUpBuff();
        }
    }

    public bool HasBuff()
    {
        RefreshSpeedUpBuff();
        return hasBuff;
    }

    public void GetSpeedUpBuff()
    {
        hasBuff = true;
        PlayerStatic.SetSpeedUpDurationTime(PlayerStatic.GetSpeedUpDurationTime() + Const.CONST_SPEEDUPDURATIONTIME);
        // A grant while a buff is running only extends the end time.
        if (PlayerStatic.GetSpeedUpBeginTime() == null)
        {
            PlayerStatic.SetSpeedUpBeginTime(TimeUtils.GetDateTimeStr());
            SaveStatic.SetSpeedUpBuff(true);
            EvtDispatcher.Trigger(Events.OnShowSpeedUpBuff, true);
        }
    }

    public string GetSpeedUpDurationTimeStr()
    {
        var beginTime = TimeUtils.GetDateTime(PlayerStatic.GetSpeedUpBeginTime());
        var durationTime = PlayerStatic.GetSpeedUpDurationTime();
        var endTime = beginTime.AddSeconds(durationTime);
        var nowTime = TimeUtils.GetDateTime();
        var dt = TimeUtils.GetTimeSub(endTime, nowTime);
        // Drops hours and does not pad seconds, so 4 min 5 s left reads 4:5.
        return dt.Minutes.ToString() + ":" + dt.Seconds;
    }

    public float GetSpeedUpDurationTimeFloat()
    {
        var beginTime = TimeUtils.GetDateTime(PlayerStatic.GetSpeedUpBeginTime());
        var durationTime = PlayerStatic.GetSpeedUpDurationTime();
        var endTime = beginTime.AddSeconds(durationTime);
        var nowTime = TimeUtils.GetDateTime();
        return (float)TimeUtils.GetTimeSub(endTime, nowTime).TotalSeconds;
    }
    
    public float GetSpeedUpDurationTimeFloatPercent()
    {
        var beginTime = TimeUtils.GetDateTime(PlayerStatic.GetSpeedUpBeginTime());
        var durationTime = PlayerStatic.GetSpeedUpDurationTime();
        var endTime = beginTime.AddSeconds(durationTime);
        var nowTime = TimeUtils.GetDateTime();
        // Remaining seconds divided by Const.CONST_MAX_SPEEDUPDURATIONTIME.
        return (float)(TimeUtils.GetTimeSub(endTime, nowTime).TotalSeconds / Const.CONST_MAX_SPEEDUPDURATIONTIME);
    }
    
    private void RefreshSpeedUpBuff()
    {
        var beginTime = TimeUtils.GetDateTime(PlayerStatic.GetSpeedUpBeginTime());
        var durationTime = PlayerStatic.GetSpeedUpDurationTime();
        var endTime = beginTime.AddSeconds(durationTime);
        var nowTime = TimeUtils.GetDateTime();
        if (endTime.CompareTo(nowTime) < 0)
        {
            hasBuff = false;
            PlayerStatic.SetSpeedUpBeginTime(null);
            PlayerStatic.SetSpeedUpDurationTime(0);
            SaveStatic.SetSpeedUpBuff(false);
            EvtDispatcher.Trigger(Events.OnShowSpeedUpBuff, false);
        }
        else if (!hasBuff)
        {
            hasBuff = true;
        }
    }
}
