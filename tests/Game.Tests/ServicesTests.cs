/*
 * Plays the game through one HostRun three times in the same data folder and lets every fact
 * search the captured text. The first run makes a fresh save, which is patched to a finished
 * tutorial and written back. Run A then plays the main screen, the next-area panel and the shop,
 * and run B replays the panel from the same save, patched again. Because the folder persists
 * between plays, the order first, A, B is required: A reads the save the first run wrote, and B
 * reads A's patched copy.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using PririTo;
using Xunit;

// Sound, texts, analytics, the daily reminder and the next-area panel, played through the host.
// Run A starts on a finished-tutorial save; run B restarts in the same folder with sound and
// music off and 50 coins.
public class ServicesTests
{
    const string Main = "UI/UIRoot/MainPanel/Bottom/";
    const string Region = "UI/UIRoot/RegionShowPanel/";
    const string RegionBuy = Region + "Middle/RegionArea/RegionGroup/ItemNext/Buy";

    /// <summary>
    /// Lazy runs all three plays once, on the first fact that reads Value. Every fact then shares
    /// the same outputs and host, so a fact must only read them.
    /// </summary>
    static readonly Lazy<(HostRun host, string first, string a, string b)> Runs = new Lazy<(HostRun, string, string, string)>(() =>
    {
        var host = new HostRun();
        // A fresh save, then the tutorial marked as done so the main screen is free.
        string first = host.Play("");
        // host.Save reads the file the first run left in DataPath, so the patch starts from the
        // game's own serialized form.
        string save = FinishedTutorial(host.Save("playerinfo.sav"));
        File.WriteAllText(Path.Combine(host.DataPath, "playerinfo.sav"), save);
        // One command per line: "show" dumps a path, "click" taps it, "wait" advances game time in
        // seconds.
        string a = host.Play("show BGM_Normal\nclick " + Main + "BuyBtn\nwait 1\n" +
            "click " + Main + "NextAreaBtn\nwait 1\nshow " + Region + "Up\nshow " + RegionBuy + "\n" +
            "click " + RegionBuy + "\nwait 1\nshow " + Region + "Middle/EnoughSpaceRemind\n" +
            "click " + Region + "Middle/CloseBtn\nwait 1\nshow UI/UIRoot/RegionShowPanel\n" +
            "click " + Main + "UpgradeBtn\nwait 1\nclick UI/UIRoot/ShopPanel/Middle/TypeGroup/Shop/ShopBtn\nwait 1\n" +
            "click UI/UIRoot/ShopPanel/Middle/ShopArea/Viewport/Content/ShopRewardItem(Clone)/Unlock/BuyBtn\nwait 1\n" +
            "show UI/UIRoot/ShopOtherShowPanel/Middle/Message");
        // This only changes the save if both flags appear exactly like this, adjacent and in this
        // order. Otherwise B runs with the settings unchanged.
        save = save.Replace("\"canPlaySound\":true,\"canPlayBgm\":true", "\"canPlaySound\":false,\"canPlayBgm\":false");
        // The quoted key restricts the match to fields named exactly coin, and every such field
        // becomes 50.
        save = Regex.Replace(save, "\"coin\":\\d+", "\"coin\":50");
        File.WriteAllText(Path.Combine(host.DataPath, "playerinfo.sav"), save);
        string b = host.Play("show BGM_Normal\nclick " + Main + "BuyBtn\nwait 1\n" +
            "click " + Main + "NextAreaBtn\nwait 1\nshow " + RegionBuy + "\nclick " + RegionBuy + "\nwait 1\n" +
            "show " + Region + "Middle\nclick " + Region + "Middle/CloseBtn\nwait 1");
        return (host, first, a, b);
    });

    /// <summary>
    /// Plain text replaces on the JSON, each firing only on an exact match. The step pattern needs
    /// the trailing comma, so forceGuideStep must be followed by another field.
    /// </summary>
    static string FinishedTutorial(string save)
    {
        return save.Replace("\"isFinishForceGuide\":false", "\"isFinishForceGuide\":true")
            .Replace("\"forceGuideStep\":1,", "\"forceGuideStep\":22,")
            .Replace("\"isFinishAdsGuide\":false", "\"isFinishAdsGuide\":true")
            .Replace("\"needToJudgeShowShopGuide\":true", "\"needToJudgeShowShopGuide\":false");
    }

    [Fact]
    public void SoundPlaysOnlyWhileSavedSettingsAllow()
    {
        var (_, _, a, b) = Runs.Value;
        // Carriage returns are stripped so the "\n" in the expected text also matches output with
        // Windows line endings.
        Assert.Contains("BGM_Normal playing=BGM_Normal\n", a.Replace("\r", ""));
        Assert.Contains("[Audio] sound BuyClip", a);
        Assert.Contains("[Audio] sound ButtonPress", a);
        Assert.Contains("[Audio] sound Backwards", a);
        Assert.DoesNotContain("[Exception]", a);
        // Music off: the music still runs, at volume 0; effects off: nothing plays.
        Assert.Contains("BGM_Normal playing=BGM_Normal volume=0", b);
        Assert.DoesNotContain("[Audio] sound", b);
        Assert.DoesNotContain("[Exception]", b);
    }

    [Fact]
    public void EveryEventReachesAdjustAndUmeng()
    {
        var (_, _, a, _) = Runs.Value;
        // \S+ captures only the event name, so any arguments after it are left out of the
        // comparison.
        var adjust = Regex.Matches(a, @"\[Adjust\] trackEvent (\S+)");
        var umeng = Regex.Matches(a, @"\[Umeng\] Event (\S+)");
        // At least six events are required so the pairing below cannot pass on an empty log.
        Assert.True(adjust.Count >= 6);
        Assert.Equal(adjust.Count, umeng.Count);
        // Events are paired by position, so both logs must hold the same names in the same order.
        for (int i = 0; i < adjust.Count; i++)
        {
            Assert.Equal(adjust[i].Groups[1].Value, umeng[i].Groups[1].Value);
        }
        Assert.Contains("[Adjust] trackEvent BuyMainPanel", a);
        // The three-argument shop event goes out as the two-argument one.
        Assert.Contains("[Adjust] trackEvent OthersAddRewardLevel OthersAddRewardLevel=0", a);
        Assert.Contains("[Umeng] Event OthersAddRewardLevel OthersAddRewardLevel=0", a);
        Assert.Contains("[Bugly] InitWithAppId", a);
    }

    [Fact]
    public void AdjustMapsKnownNamesToTokens()
    {
        var h = new AdjustHandler();
        Assert.Equal("kkt7gz", h.GetEvtName("SecondDayOpen"));
        Assert.Equal("fg0duf", h.GetEvtName("Watch15ADToday"));
        Assert.Equal("BuyMainPanel", h.GetEvtName("BuyMainPanel"));
    }

    [Fact]
    public void ShopRewardPanelReadsTheEnglishTable()
    {
        var (_, _, a, _) = Runs.Value;
        Assert.Contains("ShopOtherShowPanel/Middle/Message text=\"All earnings up 5%\"", a);
    }

    [Fact]
    public void TableKeepsSpacesAndLineBreaksAndShowsMissingKeys()
    {
        // The manager is built directly, without a host run, so only its table lookup is
        // exercised.
        var loc = new LocalizationManager(new AssetManager(null), eUIType.UGUI);
        loc.Init();
        Assert.Equal("Get ", loc.GetStr("Get"));
        Assert.Equal(" coins", loc.GetStr("Coins"));
        Assert.Equal("Double earnings\nfor 30 minutes!", loc.GetStr("GiftShowPanel_30Min"));
        // These keys only have to resolve to something other than their own name; their text is
        // not pinned.
        foreach (string k in new[] { "GiftShowPanel_60Min", "GiftShowPanel_4Fireworks", "GiftShowPanel_Speed", "ShopOtherShowPanel_CostDownMessage" })
        {
            Assert.NotEqual(k, loc.GetStr(k));
        }
        Assert.Equal("NoSuchKey", loc.GetStr("NoSuchKey"));
        // A language without a table: every key shows as itself.
        loc.SetLanguage(eLanguage.Tw);
        Assert.Equal("Get", loc.GetStr("Get"));
    }

    [Fact]
    public void DailyReminderIsScheduledOncePerInstall()
    {
        var (host, first, a, b) = Runs.Value;
        // The reminder fires 30 s after scheduling and then repeats every 86400 s, which is one
        // day.
        Assert.Contains("[Notification] scheduled \"Got your money!\" in 30s every 86400s", first);
        // Single requires exactly one notification line in the first run.
        Assert.Single(Regex.Matches(first, @"\[Notification\]"));
        // The record keeps the flag after scheduling, and A and B both start with it set.
        Assert.Contains("\"hasNotification\":true", host.Save("playerrecord.sav"));
        // Later starts of the same install do not schedule it again.
        Assert.DoesNotContain("[Notification]", a + b);
    }

    [Fact]
    public void NextAreaPanelShowsHeaderAndNoticeFrom100Coins()
    {
        var (_, _, a, b) = Runs.Value;
        // The panel header is read from run A's state after the main-panel buy.
        Assert.Contains(Region + "Up/Coin/Bg/CoinTxt text=\"900\"", a);
        Assert.Contains(Region + "Up/Level/LvText text=\"1\"", a);
        Assert.Contains(Region + "Up/CoinPerMin/Bg/CoinPerMinText text=\"0/s\"", a);
        Assert.Contains(RegionBuy + " [button]", a);
        Assert.Contains("EnoughSpaceRemind/Text text=\"Functions are under construction...\"", a);
        // After CloseBtn the panel is inactive, so "show" prints the "no active object" line
        // instead of a dump.
        Assert.Contains("? no active object at UI/UIRoot/RegionShowPanel\n", a.Replace("\r", ""));
        // Under 100 coins the button stays off and a tap shows nothing.
        Assert.Contains(RegionBuy + " [button off]", b);
        Assert.DoesNotContain("under construction", b);
    }
}
