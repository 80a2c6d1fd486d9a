using System;
using System.Diagnostics;
using System.IO;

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
}
