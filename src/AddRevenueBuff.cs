/*
 * Keeps a timed revenue buff whose start time and total duration are stored in PlayerStatic, with
 * hasBuff as a cached flag. GetAddRevenueBuff adds to the duration and, only when no start time is
 * stored, records one, saves the rate and raises OnShowAddRevenueBuff with true.
 * RefreshAddRevenueBuff ends the buff once start plus duration is past: it clears both values,
 * saves rate 1 and raises the event with false. Update runs that check every frame while the flag
 * is set.
 */
using System;
using UnityEngine;

public class AddRevenueBuff : MonoBehaviour
{
    private bool hasBuff;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // While the flag is clear nothing polls here; HasBuff refreshes on demand and sets it
        // again if a stored buff is still running.
        if (hasBuff) {
            RefreshAddRevenueBuff();
        }
    }

    public bool HasBuff() {
        RefreshAddRevenueBuff();
        return hasBuff;
    }

    public void GetAddRevenueBuff(float durationTime, int rate) {
        // A saved buff that has already run out is cleared first, so the new one starts now.
        RefreshAddRevenueBuff();
        hasBuff = true;
        // Durations add up from the first start time: a 60 s buff taken while a 100 s one runs
        // moves the end from start+100 to start+160.
        PlayerStatic.SetAddRevenueDurationTime(PlayerStatic.GetAddRevenueDurationTime() + durationTime);
        if (PlayerStatic.GetAddRevenueBeginTime() == null) {
            PlayerStatic.SetAddRevenueBeginTime(TimeUtils.GetDateTimeStr());
            SaveStatic.SetHaveAddRevenueBuff(true, rate);
            EvtDispatcher.Trigger(Events.OnShowAddRevenueBuff, true);
        }
    }

    public string GetAddRevenueDurationTimeStr() {
        DateTime beginTime = TimeUtils.GetDateTime(PlayerStatic.GetAddRevenueBeginTime());
        float durationTime = PlayerStatic.GetAddRevenueDurationTime();
        DateTime endTime = beginTime.AddSeconds(durationTime);
        DateTime currentTime = TimeUtils.GetDateTime();
        var subTime = TimeUtils.GetTimeSub(endTime, currentTime);
        // Whole minutes (hours included) and seconds, not zero-padded, so 2 min 5 s shows as "2:5".
        return (int)subTime.TotalMinutes + ":" + subTime.Seconds;
    }

    public float GetAddRevenueDurationTimeFloat() {
        DateTime beginTime = TimeUtils.GetDateTime(PlayerStatic.GetAddRevenueBeginTime());
        float durationTime = PlayerStatic.GetAddRevenueDurationTime();
        DateTime endTime = beginTime.AddSeconds(durationTime);
        DateTime currentTime = TimeUtils.GetDateTime();
        var subTime = TimeUtils.GetTimeSub(endTime, currentTime);
        return (float)subTime.TotalSeconds;
    }

    private void RefreshAddRevenueBuff() {
        DateTime beginTime = TimeUtils.GetDateTime(PlayerStatic.GetAddRevenueBeginTime());
        float durationTime = PlayerStatic.GetAddRevenueDurationTime();
        DateTime endTime = beginTime.AddSeconds(durationTime);
        DateTime currentTime = TimeUtils.GetDateTime();
        if (endTime.CompareTo(currentTime) < 0) {
            hasBuff = false;
            PlayerStatic.SetAddRevenueBeginTime(null);
            PlayerStatic.SetAddRevenueDurationTime(0f);
            SaveStatic.SetHaveAddRevenueBuff(false, 1);
            EvtDispatcher.Trigger(Events.OnShowAddRevenueBuff, false);
        } else if (!hasBuff) {
            hasBuff = true;
        }
    }
}
