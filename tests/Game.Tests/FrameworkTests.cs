using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using PririTo;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// Framework calls the game holds but does not use itself (hot update, tutorial manager, player
// records): no host command reaches them, so they are driven here in-process over one boot of the
// game in a fresh data folder. Game state is static: every class that needs the game in-process
// shares this one boot through the collection below.
public class FrameworkBoot
{
    public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-fw-" + Guid.NewGuid().ToString("N"));

    public FrameworkBoot()
    {
        Directory.CreateDirectory(DataPath);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
        EngineLoop.RegisterScene("S0_InitScene", () => new GameObject("S0_InitScene").AddComponent<S0_InitScene>());
        EngineLoop.RegisterScene("S1_GameScene", () => new GameObject("S1_GameScene").AddComponent<S1_GameScene>());
        EngineLoop.Start("S0_InitScene");
        EngineLoop.Run(1f);
    }

    public Transform UI(string path)
    {
        return EngineLoop.RootObjects().Find(o => o.name == "UI").transform.Find("UIRoot/" + path);
    }

    // Runs frames until done() or about 5 s of real time (http answers on another thread).
    public void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++)
        {
            EngineLoop.Step(EngineLoop.FixedStep);
            Thread.Sleep(10);
        }
    }
}

[CollectionDefinition("Game in process")]
public class GameInProcess : ICollectionFixture<FrameworkBoot>
{
}

[Collection("Game in process")]
public class FrameworkTests
{
    readonly FrameworkBoot game;

    public FrameworkTests(FrameworkBoot boot)
    {
        game = boot;
    }

    [Fact]
    public void HotUpdateDownloadsTheChangedAndMissingFilesAndSkipsPathsOutOfTheFolder()
    {
        var served = new Dictionary<string, string>
        {
            { "/Text/new.txt", "new file" },
            { "/Text/same.txt", "same" },
            { "/Text/changed.txt", "version 2" },
        };
        var list = "";
        foreach (var f in served)
        {
            string md5 = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(f.Value))).ToLowerInvariant();
            list += f.Key.Substring(1) + "|" + f.Key.Substring(1) + "|" + md5 + "\r\n";
        }
        served["/UpdateFile/file.txt"] = list + "up|../up.txt|0\r\n";
        Directory.CreateDirectory(Path.Combine(game.DataPath, "Text"));
        File.WriteAllText(Path.Combine(game.DataPath, "Text/same.txt"), "same");
        File.SetLastWriteTimeUtc(Path.Combine(game.DataPath, "Text/same.txt"), new DateTime(2000, 1, 1));
        File.WriteAllText(Path.Combine(game.DataPath, "Text/changed.txt"), "version 1");

        var asked = new List<string>();
        int port = FreePort();
        var server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        var serving = new Thread(() =>
        {
            try
            {
                while (true)
                {
                    HttpListenerContext c = server.GetContext();
                    string path = c.Request.Url.AbsolutePath;
                    lock (asked) asked.Add(path);
                    string body;
                    c.Response.StatusCode = served.TryGetValue(path, out body) ? 200 : 404;
                    byte[] bytes = Encoding.UTF8.GetBytes(body ?? "");
                    c.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    c.Response.Close();
                }
            }
            catch (Exception) { }
        });
        serving.IsBackground = true;
        serving.Start();
        Environment.SetEnvironmentVariable("RESOURCE_SERVER_URL", "http://127.0.0.1:" + port + "/");
        try
        {
            bool finished = false;
            string error = null;
            new UpdateManager(Mgr.loadMgr).CheckAndUpdateFiles(() => finished = true, (p) => { }, (e) => error = e);
            game.RunUntil(() => finished || error != null);
            Assert.Null(error);
            Assert.True(finished);
        }
        finally
        {
            Environment.SetEnvironmentVariable("RESOURCE_SERVER_URL", null);
            server.Stop();
        }
        Assert.Equal("new file", File.ReadAllText(Path.Combine(game.DataPath, "Text/new.txt")));
        Assert.Equal("version 2", File.ReadAllText(Path.Combine(game.DataPath, "Text/changed.txt")));
        Assert.Equal(new DateTime(2000, 1, 1), File.GetLastWriteTimeUtc(Path.Combine(game.DataPath, "Text/same.txt")));
        asked.Sort();
        Assert.Equal(new List<string> { "/Text/changed.txt", "/Text/new.txt", "/UpdateFile/file.txt" }, asked);
    }

    static int FreePort()
    {
        var l = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    [Fact]
    public void HandTutorialShowsTheHandTapFinishesItAndAForcedOneStaysUnfinishedAfterARestart()
    {
        var tap = new HandTutorial(eTutorialHandType.Tap, new Vector3(10, 20, 0), Vector3.zero, false);
        var forced = new HandTutorial(eTutorialHandType.Tap, Vector3.zero, Vector3.zero);
        Mgr.tutorialMgr.AddTutorial(tap);
        Mgr.tutorialMgr.AddTutorial(forced);
        Mgr.tutorialMgr.StartTutorial(0);
        EngineLoop.Run(0.5f);
        Transform hand = game.UI("TutorialHandPanel/Container/HandContainer");
        Assert.Equal(new Vector3(10, 20, 0), hand.localPosition);
        Assert.True(hand.Find("HandImg").gameObject.activeInHierarchy);
        Assert.NotEqual(Vector3.one, hand.localScale);

        // A new kind shown over the hand and closed again: the shared mask goes back beneath the hand.
        Mgr.uiMgr.Add<FireworkShowPanel>();
        Mgr.uiMgr.Close<FireworkShowPanel>();
        EngineLoop.Run(0.1f);
        InputSim.Click(InputSim.ScreenPointOf(game.UI("TutorialHandPanel/EvtLayer").gameObject));
        EngineLoop.Run(0.1f);
        Assert.True(tap.IsFinish());
        Assert.Null(Mgr.uiMgr.Get<TutorialHandPanel>());
        Assert.Equal(new List<int> { 1, 0 }, Mgr.saveMgr.Load<PlayerRecordInfo>().tutorialRecord);

        Mgr.tutorialMgr.StartTutorial(1);
        InputSim.Click(InputSim.ScreenPointOf(game.UI("TutorialHandPanel/EvtLayer").gameObject));
        Assert.Equal(new List<int> { 1, 1 }, Mgr.saveMgr.Load<PlayerRecordInfo>().tutorialRecord);

        // A restart: a new manager over the same save, the same tutorials in the same order.
        var again = new TutorialManager(Mgr.saveMgr);
        var tapAgain = new HandTutorial(eTutorialHandType.Tap, Vector3.zero, Vector3.zero, false);
        var forcedAgain = new HandTutorial(eTutorialHandType.Tap, Vector3.zero, Vector3.zero);
        again.AddTutorial(tapAgain);
        again.AddTutorial(forcedAgain);
        again.Init();
        again.Dispose();
        Assert.True(tapAgain.IsFinish());
        Assert.False(forcedAgain.IsFinish());
    }

    [Fact]
    public void UIManagerInitedOverAnExistingUIRoot()
    {
        var ui = new UIManager(Mgr.assetMgr, Mgr.cacheMgr, eUIType.UGUI, eUIMatchType.Dock);
        ui.Init();
        Assert.True(ui.IsInited());
    }

    [Fact]
    public void PlayerRecordsCountSignInsVideosAndDaysThroughTheSave()
    {
        PlayerRecordInfo info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        DateTime now = DateTime.Now;
        info.lastSignupDate = "";
        info.signupDays = 0;
        info.installGameDate = TimeUtils.GetDateTimeStr(now.AddDays(-3).AddHours(-1));
        info.lastWatchADTime = TimeUtils.GetDateTimeStr(now.AddDays(-1));
        info.watchVideoNumToday = 4;
        info.rewardVideoWatchedNum = 7;
        Mgr.saveMgr.Save(info);

        // Sign-in: once a calendar day, counting the days.
        Assert.True(PlayerStatic.CanSignup());
        Assert.True(PlayerStatic.Signup());
        Assert.False(PlayerStatic.CanSignup());
        Assert.False(PlayerStatic.Signup());
        Assert.Equal(1, PlayerStatic.GetSignupDays());
        info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        info.lastSignupDate = TimeUtils.GetDateTimeStr(now.AddDays(-1));
        Mgr.saveMgr.Save(info);
        Assert.True(PlayerStatic.Signup());
        Assert.Equal(2, PlayerStatic.GetSignupDays());

        // Reward videos: the first watch of a new day starts today's count again, the next adds.
        PlayerStatic.RecordWatchRewardAD();
        PlayerStatic.RecordWatchRewardAD();
        Assert.Equal(2, PlayerStatic.GetTodayWatchRewardADTime());
        Assert.Equal(9, Mgr.saveMgr.Load<PlayerRecordInfo>().rewardVideoWatchedNum);
        Assert.Equal(now.Date, PlayerStatic.GetLastWatchADTime().Date);

        Assert.Equal(3, PlayerStatic.GetInstallDays());

        // Rate-us: the next prompt h hours from now, and the flag.
        PlayerStatic.AddRateTimeAfterHour(72);
        Assert.InRange(PlayerStatic.GetNextRateUsTime(), now.AddHours(72).AddSeconds(-2), DateTime.Now.AddHours(72));
        Assert.False(PlayerStatic.HasRateUs());
        PlayerStatic.SetHasRateUs(true);
        Assert.True(PlayerStatic.HasRateUs());

        // Open and leave times: a moment each, as ticks.
        PlayerStatic.RecordLastLeaveGame();
        Assert.InRange(PlayerStatic.GetLastLeaveGameTime().Ticks, now.AddSeconds(-2).Ticks, DateTime.Now.Ticks);
        PlayerStatic.RecordOpenGame();
        Assert.InRange(PlayerStatic.GetLastOpenGameTime().Ticks, now.AddSeconds(-2).Ticks, DateTime.Now.Ticks);
    }
}

public class TableTests
{
    [Fact]
    public void DataTableSkipsCommentAndBlankLinesAndFireworkDataReadsARow()
    {
        var table = new DataTable("//Id\tType\tPrefabImg\r\n1\t1\tFirework_1\r\n\r\n// two\r\n2\t2\tFirework_2\r\n\t3\t\r\n");
        Assert.Equal(3, table.Count);
        FireworkData data = new FireworkData().GetData(table[1]);
        Assert.Equal(2, data.Id);
        Assert.Equal(2, data.Type);
        Assert.Equal("Firework_2", data.PrefabImg);
        // Empty first and last columns keep their places.
        Assert.Equal(new List<string> { "", "3", "" }, table[2]);
        // A fixed-length string reads back without its zero padding.
        Assert.Equal("Firework_2", BinStream.GetString(new List<byte>(BinStream.GetBytes("Firework_2", 16)), 16));
    }
}
