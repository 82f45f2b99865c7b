// Runs the host as a child process with its own data folder, optionally beside a game-server
// stand-in on a free loopback port, feeds it commands and returns what it prints.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

/// <summary>
/// Starts GameServer.dll with its own fresh data folder and a clock offset, then blocks until the
/// first line it prints, and keeps the URL found in that line. Dispose kills the whole process
/// tree.
/// </summary>
public sealed class GameServerProcess : IDisposable
{
    readonly Process process;
    public string Url { get; }

    public GameServerProcess() : this(0) { }

    /// <summary>
    /// The offset reaches the server only through TIME_OFFSET_SECONDS. The RewardTests run servers
    /// 1200 s and 3600 s ahead.
    /// </summary>
    internal GameServerProcess(long timeOffsetSeconds)
    {
        var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "GameServer.dll") + "\" 0")
        {
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        info.Environment["GAME_SERVER_DATA"] = HostRun.NewDataDir();
        info.Environment["TIME_OFFSET_SECONDS"] = timeOffsetSeconds.ToString();
        process = Process.Start(info);
        // The empty handler and BeginErrorReadLine keep draining stderr, so a full pipe cannot
        // stall the server.
        process.ErrorDataReceived += (s, e) => { };
        process.BeginErrorReadLine();
        string line = process.StandardOutput.ReadLine() ?? throw new Exception("game server did not start");
        // Text before the first "http" is dropped and the rest is trimmed. If the line contains no
        // "http", IndexOf gives -1 and Substring throws.
        Url = line.Substring(line.IndexOf("http", StringComparison.Ordinal)).Trim();
    }

    public void Dispose()
    {
        // An InvalidOperationException from Kill is ignored, so the handle is still released.
        try { process.Kill(true); } catch (InvalidOperationException) { }
        process.Dispose();
    }
}

public static class HostRun
{
    public static string NewDataDir()
    {
        // The GUID in "N" format gives 32 hex digits with no hyphens, so each call gets a new,
        // empty folder.
        string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>What each `screen` command printed, in order.</summary>
    public static string[] Screens(string output)
    {
        var screens = new System.Collections.Generic.List<string>();
        // The leading "\n" lets output that opens with the prompt split too. For example, ">
        // screen\nA\n> click x" splits into "", "screen\nA" and "click x", which yields one
        // screen, "\nA".
        foreach (string part in ("\n" + output).Split("\n> "))
            if (part.StartsWith("screen")) screens.Add(part.Substring(6));
        return screens.ToArray();
    }

    /// <summary>Runs the host on the given commands (one a line) and returns its output.</summary>
    public static string Run(string commands, string dataDir, string serverUrl)
    {
        var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        info.Environment["GAME_DATA_DIR"] = dataDir;
        // The child inherits this process's environment, so with no URL the variable is removed
        // rather than left as inherited.
        if (serverUrl != null) info.Environment["GAME_SERVER_URL"] = serverUrl;
        else info.Environment.Remove("GAME_SERVER_URL");
        using var process = Process.Start(info);
        // Both streams are read asynchronously before any input is written, so neither pipe can
        // fill up and block the host.
        Task<string> output = process.StandardOutput.ReadToEndAsync();
        Task<string> errors = process.StandardError.ReadToEndAsync();
        // Carriage returns are stripped and "quit" is appended, so the host stops after the last
        // command. Closing stdin ends its input.
        process.StandardInput.Write(commands.Replace("\r", "") + "\nquit\n");
        process.StandardInput.Close();
        if (!process.WaitForExit(180000)) { process.Kill(true); throw new TimeoutException("host did not stop"); }
        // stderr is appended after stdout, not interleaved with it.
        return output.Result + errors.Result;
    }
}
