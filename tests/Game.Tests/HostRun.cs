using System;
using System.Diagnostics;
using System.IO;
using PririTo;

// Runs the built host in a fresh data folder with a command script and returns what it printed.
public class HostRun
{
    public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));

    public string Play(string script)
    {
        Directory.CreateDirectory(DataPath);
        var psi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "host.dll") + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = DataPath,
        };
        psi.Environment["PERSISTENT_DATA_PATH"] = DataPath;
        using (Process p = Process.Start(psi))
        {
            var err = p.StandardError.ReadToEndAsync();
            p.StandardInput.Write(script.Replace("\r", "") + "\nquit\n");
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output + err.Result;
        }
    }

    public string Save(string file)
    {
        return File.ReadAllText(Path.Combine(DataPath, file));
    }

    public PlayerInfo Player()
    {
        return IOHelper.GetData<PlayerInfo>(Path.Combine(DataPath, "playerinfo.sav"));
    }

    // A host whose saves are written before its first start: both tutorials finished and the shop
    // hint judged, then 'player' and 'record' change the defaults.
    public static HostRun Finished(Action<PlayerInfo> player, Action<PlayerRecordInfo> record = null)
    {
        var host = new HostRun();
        Directory.CreateDirectory(host.DataPath);
        var p = new PlayerInfo();
        p.InitDefault();
        p.isFinishForceGuide = true;
        p.isFinishAdsGuide = true;
        p.forceGuideStep = 22;
        p.needToJudgeShowShopGuide = false;
        player?.Invoke(p);
        var r = new PlayerRecordInfo();
        r.InitDefault();
        record?.Invoke(r);
        IOHelper.SetData(Path.Combine(host.DataPath, "playerinfo.sav"), p);
        IOHelper.SetData(Path.Combine(host.DataPath, "playerrecord.sav"), r);
        return host;
    }
}
