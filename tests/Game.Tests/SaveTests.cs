using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;

public class SaveTests
{
    static JObject SavedProfile(string dataDir)
    {
        var prefs = JObject.Parse(File.ReadAllText(Path.Combine(dataDir, "playerprefs.json")));
        return JObject.Parse((string)prefs["ObscuredPrefs." + UserManager.USER_SAVEKEY_V3]);
    }

    [Fact]
    public void FreshProfileIsSeededSavedAndLoadsBackInANewProcess()
    {
        using var server = new GameServerProcess();
        string data = HostRun.NewDataDir();
        HostRun.Run("click Entry/startGameBtn\nwait 0.5", data, server.Url);
        JObject first = SavedProfile(data);
        Assert.Equal(1000, (long)first["coin"]);
        Assert.Equal(100, (long)first["Diamond"]);
        Assert.Equal(1, (int)first["levelCheckpoint"]);

        string output = HostRun.Run("click Entry/startGameBtn\nwait 0.5\nscreen", data, server.Url);
        Assert.Contains("CoinText \"1000\"", output);
        Assert.Contains("DiamondText \"100\"", output);
        Assert.Equal((string)first["userId"], (string)SavedProfile(data)["userId"]);
    }
}
