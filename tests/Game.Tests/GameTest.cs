// Shared by the job tests: a game-server stand-in per test class, fresh data folders, saves made by
// the game itself and then edited for a test's set-up.
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;

public abstract class GameTest : IClassFixture<GameServerProcess>
{
    protected const string Start = "click Entry/startGameBtn\nwait 1\n";
    protected const string Window = "Canvas/UIManager/UICanvas/";
    protected const string Dialog = "DialogCanvas/UICanvas/dialogBGPrefab(Clone)/";
    protected readonly GameServerProcess server;

    protected GameTest(GameServerProcess server) { this.server = server; }

    /// <summary>Runs the host on a fresh data folder, or on the given one, and returns what each `screen` printed.</summary>
    protected string[] Run(string commands, string dataDir = null)
    {
        return HostRun.Screens(HostRun.Run(commands, dataDir ?? HostRun.NewDataDir(), server.Url));
    }

    /// <summary>A data folder holding the fresh profile the game seeds and saves on its first start.</summary>
    protected string NewProfile()
    {
        string dir = HostRun.NewDataDir();
        HostRun.Run("click Entry/startGameBtn\nwait 0.1", dir, server.Url);
        return dir;
    }

    static string PrefsFile(string dataDir) => Path.Combine(dataDir, "playerprefs.json");

    /// <summary>Edits the saved PlayerPrefs of a data folder (keys as the game names them).</summary>
    protected static void EditPrefs(string dataDir, Action<JObject> edit)
    {
        var prefs = JObject.Parse(File.ReadAllText(PrefsFile(dataDir)));
        edit(prefs);
        File.WriteAllText(PrefsFile(dataDir), prefs.ToString());
    }

    /// <summary>The saved profile (UserInfo as the game writes it).</summary>
    protected static JObject Profile(string dataDir)
    {
        var prefs = JObject.Parse(File.ReadAllText(PrefsFile(dataDir)));
        return JObject.Parse((string)prefs["ObscuredPrefs." + UserManager.USER_SAVEKEY_V3]);
    }

    /// <summary>Edits the saved profile.</summary>
    protected static void EditProfile(string dataDir, Action<JObject> edit)
    {
        EditPrefs(dataDir, prefs =>
        {
            var profile = JObject.Parse((string)prefs["ObscuredPrefs." + UserManager.USER_SAVEKEY_V3]);
            edit(profile);
            prefs["ObscuredPrefs." + UserManager.USER_SAVEKEY_V3] = profile.ToString(Newtonsoft.Json.Formatting.None);
        });
    }
}
