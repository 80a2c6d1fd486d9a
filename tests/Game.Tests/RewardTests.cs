/*
 * Exercises rewarded videos, offline earnings and timed buffs by starting the host from a prepared
 * save, running a command script and checking both the printed dumps and the JSON saves it leaves
 * behind. Start writes the saves through HostRun.Finished. Num and Fills pull numbers out of save
 * JSON and show dumps with regular expressions. RevenueBuffRules instead calls the game's statics
 * and panels directly in the test process, so it needs no host run.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using PririTo;
using Xunit;

// Rewards through rewarded videos (the stand-in network shows every video to the end) and
// wall-clock buffs, played through the host from a finished-tutorial save.
public class RewardTests
{
    /// <summary>
    /// Both prefixes end in a slash, so a child path is formed by appending its name.
    /// </summary>
    const string Main = "UI/UIRoot/MainPanel/";
    const string Speed = "UI/UIRoot/SpeedUpPanel/";

    // Writes the saves before the first start: tutorials done, launchers 0 and 1 holding type One
    // (income 720 a minute, 30 coins a shot every 5 s each) when asked for.
    static HostRun Start(bool launchers, Action<PlayerInfo> player = null, Action<PlayerRecordInfo> record = null)
    {
        return HostRun.Finished(p =>
        {
            // With launchers false the loop condition fails at once and no item is added;
            // otherwise ids 0 and 1 are added.
            for (int i = 0; launchers && i < 2; i++)
                p.itemComList.Add(new ItemSave { id = i, itemType = ItemType.One });
            // The caller's edit runs after the launchers are in the list, so it can change or
            // remove them.
            player?.Invoke(p);
        }, record);
    }

    static string Ago(double seconds)
    {
        // Gives a moment that many seconds before now, formatted by TimeUtils so it can be stored
        // in the record's date fields.
        return TimeUtils.GetDateTimeStr(DateTime.Now.AddSeconds(-seconds));
    }

    static double Num(string json, string key)
    {
        // Takes the first "key":number pair in the JSON, so a key that also appears in a nested
        // object earlier would be read instead. A missing key leaves an empty group, and
        // double.Parse then throws. For example, "coin":8200 gives 8200.
        return double.Parse(Regex.Match(json, "\"" + key + "\":(-?[0-9.]+)").Groups[1].Value, CultureInfo.InvariantCulture);
    }

    static double[] Fills(string show)
    {
        // Values come back in the order the dump lists them, so the same index refers to the same
        // image in two dumps of one group.
        return Regex.Matches(show, "CdImg fill=([0-9.]+)").Select(m => double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();
    }

    [Fact]
    public void SpeedUpVideoGivesTwoMinutesOfDoubleLauncherSpeed()
    {
        var host = Start(true);
        // The split on the ItemGroup show header yields three parts: everything before the first
        // ItemGroup dump, which holds the panel and buff dumps, then the dump taken before the 1 s
        // wait, then the dump taken after it.
        string[] parts = host.Play("wait 1\nclick " + Main + "Bottom/SpeedUpBtn\nwait 0.5\nclick " + Speed + "Middle/WatchVideoBtn\nwait 0.1\n"
            + "show UI/UIRoot/SpeedUpPanel\nshow " + Main + "Up/BuffGroup\nshow " + Main + "Middle/ItemGroup\nwait 1\nshow " + Main + "Middle/ItemGroup")
            .Split("== show " + Main + "Middle/ItemGroup");
        // Either text is accepted, depending on whether a timer tick has passed yet.
        Assert.Matches("Progress/Text text=\"(1:59|2:0)\"", parts[0]);
        Assert.Contains("ProgressImg fill=0.1", parts[0]);
        Assert.Contains("BuffGroup/SpeedUpBuff", parts[0]);
        // 120 seconds is the two minutes that one video adds.
        Assert.Equal(120, Num(host.Save("playerrecord.sav"), "speedUpDurationTime"));
        double[] before = Fills(parts[1]), after = Fills(parts[2]);
        // Adding 1 and taking the remainder absorbs a cooldown that wrapped past a shot, so before
        // 0.9 and after 0.3 give 0.4. At 5 s a shot, 1 s normally fills 0.2; doubled speed gives
        // about 0.4.
        for (int i = 0; i < 2; i++)
            Assert.InRange((after[i] - before[i] + 1) % 1, 0.37, 0.43);
    }

    [Fact]
    public void SpeedUpMilestonesPayEachSlotOnceFromItsShare()
    {
        var host = Start(false);
        string award = "click " + Speed + "Middle/MoneyGroupContent/Award";
        string watch = "click " + Speed + "Middle/WatchVideoBtn\nwait 0.6\n";
        // Award1 is clicked once before any video and twice after three videos, then Award2 is
        // clicked. The panel is closed and reopened before the final dump.
        string output = host.Play("wait 1\nclick " + Main + "Bottom/SpeedUpBtn\nwait 0.6\n" + award + "1\n" + watch + watch + watch
            + award + "1\nwait 0.1\n" + award + "1\n" + award + "2\nwait 0.1\nclick " + Speed + "Down/CloseBtn\nwait 0.1\n"
            + "click " + Main + "Bottom/SpeedUpBtn\nwait 0.6\nshow " + Speed + "Middle/MoneyGroupContent");
        // 360 s left is 30% of the bar: only the 20% slot (20 minutes of type One, 7200) pays.
        string info = host.Save("playerinfo.sav");
        // 1000 starting coins plus 7200 paid exactly once, so the repeated Award1 clicks paid
        // nothing more.
        Assert.Equal(8200, Num(info, "coin"));
        // This compares exact serialized text, so spacing and field layout in the save matter.
        Assert.Contains("\"speedUpAwardNum\":[false,true,true,true,true]", info);
        Assert.DoesNotContain("Award1", output);
        Assert.Contains("Award2/ImgGroup [button]", output);
        Assert.DoesNotContain("[Error]", output);
    }

    [Fact]
    public void GiftWheelVideoSpinsAndGrantsTheShownPrize()
    {
        var host = Start(true);
        string output = host.Play("wait 1\nclick " + Main + "Up/GiftBtn\nwait 0.5\nclick UI/UIRoot/GiftPanel/Middle/ShowObj/WatchVideoBtn\nwait 6\n"
            + "show UI/UIRoot/GiftShowPanel\nclick UI/UIRoot/GiftShowPanel/Down/EnsureBtn\nwait 0.2\nshow UI/UIRoot/GiftShowPanel");
        string shown = Regex.Match(output, "Middle/Message text=\"([^\"]*)\"").Groups[1].Value;
        string sprite = Regex.Match(output, "LevelGoodImg sprite=(\\w+)").Groups[1].Value;
        string info = host.Save("playerinfo.sav"), record = host.Save("playerrecord.sav");
        Assert.DoesNotContain("GiftShowPanel_", shown);
        // The wheel's result varies from run to run, so each branch checks only the effect of the
        // prize that was shown.
        if (shown.StartsWith("Double"))
        {
            Assert.Equal("gift_double", sprite);
            // 30 minutes is 1800 s; the other prize length is 3600 s.
            Assert.Equal(shown.Contains("30 minutes") ? 1800 : 3600, Num(record, "addRevenueDurationTime"));
            Assert.Equal(2, Num(info, "addRevenueBuffRate"));
        }
        else if (shown.StartsWith("Get"))
        {
            Assert.Equal("gift_coin", sprite);
            // With 720 a minute from the launchers, 43.2K is 60 minutes of income and 432K is 600
            // minutes.
            Assert.Matches("^Get (43.2K|432K) coins$", shown);
            // At least, because the launchers keep firing and earning during the waits.
            Assert.True(Num(info, "coin") >= 1000 + (shown.Contains("432K") ? 432000 : 43200));
        }
        else if (sprite == "gift_speed")
            Assert.Equal(120, Num(record, "speedUpDurationTime"));
        else
        {
            Assert.Equal("gift_firework", sprite);
            Assert.Equal(4, Num(info, "needToGetAdPackageNum"));
        }
        // Clicking EnsureBtn closed the show panel.
        Assert.Contains("? no active object at UI/UIRoot/GiftShowPanel", output);
    }

    [Fact]
    public void AdPackageVideoDeliversFourPackagesToTheBoard()
    {
        var host = Start(true);
        string output = host.Play("wait 1\nclick " + Main + "Up/AdPackageBtn\nwait 0.5\nclick UI/UIRoot/AdPackagePanel/Middle/ShowObj/WatchVideoBtn\nwait 4\nshow " + Main + "Middle/ItemGroup");
        Assert.Equal(4, Regex.Matches(output, "/FireworkPackage \\[button\\]").Count);
        string info = host.Save("playerinfo.sav");
        Assert.Equal(0, Num(info, "needToGetAdPackageNum"));
        // Two launchers plus four packages make six saved items.
        Assert.Equal(6, Regex.Matches(info, "\"itemType\":").Count);
    }

    [Fact]
    public void UfoFliesAfterTwoMinutesAndItsVideoGivesFiveTimesIncome()
    {
        var host = Start(true);
        // Nothing should fly at 119 s; after 5 more seconds the UFO clone can be clicked.
        string output = host.Play("wait 119\nshow " + Main + "Middle/BgGroup/EffectGroup\nwait 5\nclick " + Main + "Middle/BgGroup/EffectGroup/Ufo(Clone)\nwait 0.6\n"
            + "click UI/UIRoot/UfoPanel/Middle/ShowObj/WatchVideoBtn\nwait 0.1\nshow UI/UIRoot/UfoPanel\nshow " + Main + "Up/BuffGroup");
        // The text before the first "== end" marker holds the dump taken at 119 s.
        Assert.DoesNotContain("Ufo(Clone)", output.Split("== end")[0]);
        Assert.Contains("? no active object at UI/UIRoot/UfoPanel", output);
        Assert.Contains("AddRevenue/Text text=\"x5\"", output);
        Assert.Equal(80, Num(host.Save("playerrecord.sav"), "addRevenueDurationTime"));
    }

    [Fact]
    public void LevelUpVideoPaysTheLevelCoinsAgainAndCloses()
    {
        // The experience is set close to a level so that the single purchase opens LevelUpPanel.
        var host = Start(false, p => p.ownExperience = 9.5f);
        string output = host.Play("wait 1\nclick " + Main + "Bottom/BuyBtn\nwait 1\nshow UI/UIRoot/LevelUpPanel\nclick UI/UIRoot/LevelUpPanel/Down/WatchVideoBtn\nwait 0.1\nshow UI/UIRoot/LevelUpPanel");
        // The one bought type One earns 360 a minute: 5 minutes of it is 1800, paid twice.
        Assert.Contains("MoneyReward/Text text=\"1.8K\"", output);
        Assert.Contains("? no active object at UI/UIRoot/LevelUpPanel", output);
        // 1000 starting coins, minus 100 for the launcher, plus 1800 paid twice.
        Assert.Equal(1000 - 100 + 2 * 1800, Num(host.Save("playerinfo.sav"), "coin"));
    }

    [Fact]
    public void BuffsRunOnTheWallClockAcrossARestart()
    {
        // The speed buff started 200 s ago for 120 s and has already run out at start. The revenue
        // buff started 10 s ago for 600 s and is still active after the 11 s wait.
        var host = Start(true, p => { p.haveSpeedUpBuff = true; p.haveAddRevenueBuff = true; p.addRevenueBuffRate = 5; },
            r => { r.speedUpBeginTime = Ago(200); r.speedUpDurationTime = 120; r.addRevenueBeginTime = Ago(10); r.addRevenueDurationTime = 600; });
        string output = host.Play("wait 11\nshow " + Main + "Up/BuffGroup");
        Assert.DoesNotContain("SpeedUpBuff", output);
        Assert.Contains("BuffGroup/AddRevenueBuff/AddRevenue/Text text=\"x5\"", output);
        string record = host.Save("playerrecord.sav");
        // The expired buff's begin time is cleared in the saved record.
        Assert.Contains("\"speedUpBeginTime\":null", record);
        Assert.Equal(600, Num(record, "addRevenueDurationTime"));
        // Normal speed (two shots a launcher in 11 s) at five times 30 coins.
        Assert.Equal(1000 + 2 * 2 * 30 * 5, Num(host.Save("playerinfo.sav"), "coin"));
    }

    [Fact]
    public void OfflineEarningsPayTheLaunchersIncomeTwiceByVideo()
    {
        var host = Start(true, null, r => r.lastLeaveGameDate = Ago(90 * 60));
        string output = host.Play("wait 1\nshow UI/UIRoot/OfflinePanel/Middle\nclick UI/UIRoot/OfflinePanel/Middle/WatchVideoBtn\nwait 0.1\nshow UI/UIRoot/OfflinePanel");
        // 720 a minute for 90 minutes is 64800, shown as 64.8K; the video doubles it to 129600.
        Assert.Contains("MoneyText text=\"64.8K\"", output);
        Assert.Contains("? no active object at UI/UIRoot/OfflinePanel", output);
        Assert.Equal(1000 + 2 * 720 * 90, Num(host.Save("playerinfo.sav"), "coin"));
    }

    [Fact]
    public void OfflineEarningsAreAtLeastHundredAMinuteForAtMostTenHours()
    {
        var host = Start(false, null, r => r.lastLeaveGameDate = Ago(20 * 3600));
        string output = host.Play("wait 1\nshow UI/UIRoot/OfflinePanel/Middle\nclick UI/UIRoot/OfflinePanel/Middle/CloseBtn\nwait 0.1\nshow UI/UIRoot/OfflinePanel");
        // Without launchers the 100 a minute floor applies, and 20 hours is capped at 600 minutes:
        // 60000. Closing without a video pays it once.
        Assert.Contains("MoneyText text=\"60K\"", output);
        Assert.Contains("? no active object at UI/UIRoot/OfflinePanel", output);
        Assert.Equal(1000 + 100 * 600, Num(host.Save("playerinfo.sav"), "coin"));
    }

    [Fact]
    public void OfflineEarningsNeedHalfAnHourAway()
    {
        var host = Start(true, null, r => r.lastLeaveGameDate = Ago(29 * 60));
        // 29 minutes is below the half-hour threshold, so the panel never opens.
        Assert.Contains("? no active object at UI/UIRoot/OfflinePanel", host.Play("wait 1\nshow UI/UIRoot/OfflinePanel"));
    }
}

// The revenue buff on the game booted in-process: a grant after a saved buff ran out (no frame has
// refreshed it yet) starts a fresh buff of its own length.
[Collection("Game in process")]
public class RevenueBuffRules
{
    /// <summary>
    /// Tests in the same xUnit collection never run in parallel with one another.
    /// </summary>
    [Fact]
    public void AGrantAfterAnExpiredSavedBuffRunsItsWholeDuration()
    {
        // The saved buff started 10 minutes ago and lasted 60 s, so it expired long before the
        // grant.
        PlayerStatic.SetAddRevenueBeginTime(TimeUtils.GetDateTimeStr(DateTime.Now.AddMinutes(-10)));
        PlayerStatic.SetAddRevenueDurationTime(60);
        AddRevenueBuff buff = Mgr.uiMgr.Get<MainPanel>().GetAddRevenueBuff();
        buff.GetAddRevenueBuff(80f, 5);
        // The new duration is the granted 80 s alone: nothing is added from the expired 60 s.
        Assert.Equal(80, PlayerStatic.GetAddRevenueDurationTime());
        // The live float has already counted down a little from 80 by the time it is read.
        Assert.InRange(buff.GetAddRevenueDurationTimeFloat(), 78, 80);
        Assert.True(buff.HasBuff());
        Assert.Equal(5, SaveStatic.GetAddRevenueBuffRate());
    }
}
