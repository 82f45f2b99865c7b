/*
 * Runs the game in a host process from a script of commands (clicks on object paths, waits in
 * seconds, and screen dumps), then checks the dumped screen text, the raw output and the saved
 * profile JSON. Each test first builds a profile with NewProfile and may change its profile or
 * prefs with EditProfile and EditPrefs. Run gives back one string per screen command, which is why
 * the tests index screens in order. Profile reads the saved JSON back after the run so progress
 * and rewards can be checked.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

public class BattleTests : GameTest
{
    /// <summary>
    /// Path prefix of the spawned enemies; clone names such as Enemy0(Clone) are appended to it for
    /// clicks.
    /// </summary>
    const string Units = "Battle/EnemySpawner/enemySpawnContainer/";

    public BattleTests(GameServerProcess server) : base(server) { }

    /// <summary>
    /// Every2s(10) yields ten "wait 2\nscreen\n" pairs: twenty seconds of play with ten screen
    /// reads.
    /// </summary>
    static string Every2s(int count) => string.Concat(Enumerable.Repeat("wait 2\nscreen\n", count));

    /// <summary>A saved profile at a world whose enemies beat a new hero.</summary>
    string LostWorldProfile(int autoRestart)
    {
        string data = NewProfile();
        // Checkpoint 40 starts play at world 40, which the loss tests expect to see as
        // "第40世界/第1波".
        EditProfile(data, p => p["levelCheckpoint"] = 40);
        // 1 or 0 under AUTO_RESTART_KEY chooses the path taken after a loss: an automatic restart
        // or the game-over button.
        EditPrefs(data, p => p["AUTO_RESTART_KEY"] = autoRestart);
        return data;
    }

    [Fact]
    public void WavesAdvanceTheWorldRisesAndRewardsAreKept()
    {
        string data = NewProfile();
        // A drop toast shows for one second, so the screen is read every second.
        string[] screens = Run("click Entry/startGameBtn\n" + string.Concat(Enumerable.Repeat("wait 1\nscreen\n", 120)), data);
        // A screen must show world 1, wave 2 at some point, and the last of the 120 screens must
        // already be in world 2.
        Assert.Contains(screens, s => s.Contains("stageText \"第1世界/第2波\""));
        Assert.Contains("stageText \"第2世界/", screens[^1]);
        Assert.DoesNotContain("CoinText \"1000\"", screens[^1]);
        Assert.Contains(screens, s => s.Contains("ToastStr \"获取宝石:"));
        JObject profile = Profile(data);
        // Checkpoint 2 means world 1 was cleared; a hero level above 1 and a non-empty gem list
        // show that rewards were saved.
        Assert.Equal(2, (int)profile["levelCheckpoint"]);
        Assert.True((int)profile["controlList"][0]["level"] > 1);
        Assert.NotEmpty(profile["packageGemstoneList"]);
    }

    [Fact]
    public void WithAutoPassOffTheClearedWorldIsPlayedAgain()
    {
        string data = NewProfile();
        EditPrefs(data, p => p["AUTO_PASS_KEY"] = 0);
        string[] screens = Run("click Entry/startGameBtn\nwait 120\nscreen", data);
        // With AUTO_PASS_KEY 0 the stage text after 120 seconds is still world 1, even though the
        // checkpoint reached 2.
        Assert.Contains("stageText \"第1世界/", screens[0]);
        Assert.Equal(2, (int)Profile(data)["levelCheckpoint"]);
    }

    [Fact]
    public void ALostStageRestartsByItself()
    {
        string[] screens = Run("click Entry/startGameBtn\n" + Every2s(10), LostWorldProfile(1));
        // FindIndex gives -1 when no "挑战失败" (challenge failed) toast appeared, hence the check on
        // lost.
        int lost = System.Array.FindIndex(screens, s => s.Contains("ToastStr \"挑战失败\""));
        Assert.True(lost >= 0);
        // Only screens after the loss count: one must show a full hero HP slider back at world 40,
        // wave 1, and no screen may ever show the game-over button.
        Assert.Contains(screens.Skip(lost + 1), s => s.Contains("Hero0(Clone)/Canvas/HpSlider [slider 1]") && s.Contains("stageText \"第40世界/第1波\""));
        Assert.DoesNotContain(screens, s => s.Contains("gameOverBtn"));
    }

    [Fact]
    public void WithAutoRestartOffTheGameOverButtonRestarts()
    {
        string[] screens = Run("click Entry/startGameBtn\nwait 15\nscreen\nclick Canvas/BattleUI/gameOverUI/gameOverBtn\nscreen", LostWorldProfile(0));
        // The first screen, taken after 15 seconds, must show the button; the screen after the
        // click must show neither the button nor a hero without a full HP slider.
        Assert.Contains("Canvas/BattleUI/gameOverUI/gameOverBtn [button]", screens[0]);
        Assert.DoesNotContain("gameOverBtn", screens[1]);
        Assert.Contains("Hero0(Clone)/Canvas/HpSlider [slider 1]", screens[1]);
    }

    [Fact]
    public void AtFullEnergyTheHeroCastsItsUltimateAndTheFireballHits()
    {
        string data = NewProfile();
        // Gives hero 0 only skill 16 with castProb 1, so the cast does not depend on chance.
        EditProfile(data, p => p["controlList"][0]["placementSkillInfoList"] = JArray.Parse("[{\"id\":16,\"level\":1,\"castProb\":1}]"));
        // HostRun.Run returns the raw output instead of screens, so the cast and the hit are
        // checked through its log lines.
        string output = HostRun.Run(Start + "wait 30", data, server.Url);
        Assert.Contains("火球术prob = 1", output);
        Assert.Contains("EffectPath:SkillEffect/V2/FireBallHit", output);
    }

    [Fact]
    public void ClickingAUnitShowsItsBuffsAndCloseHidesThem()
    {
        // The wave's one enemy is either kind; the click on the absent one finds nothing.
        string[] screens = Run(Start + "wait 4\nclick " + Units + "Enemy0(Clone)\nclick " + Units + "Enemy1(Clone)\nscreen\nclick Canvas/BattleUI/BuffPanel/CloseBuffPanelBtn\nscreen");
        // screens[0] is taken after both clicks, so it holds whichever enemy the wave actually
        // spawned.
        Assert.Contains("Canvas/BattleUI/BuffPanel/loopListView/BuffDescribeItem_0/BuffDescribe \"", screens[0]);
        Assert.DoesNotContain("BuffPanel", screens[1]);
    }

    [Fact]
    public void DpsMeterShowsEachHeroDamage()
    {
        string screen = Run(Start + "wait 20\nclick Canvas/DpsPanel/dpsShowBtn\nwait 1\nscreen")[0];
        // The regex needs the damage text to start with a digit from 1 to 9, so a hero that dealt
        // no damage fails.
        Assert.Matches("Canvas/DpsPanel/Panel/Dps0/DemageText \"[1-9]", screen);
        Assert.Contains("Canvas/DpsPanel/Panel/Dps0/CureText \"", screen);
    }

    [Fact]
    public void OldSavesTurnIntoAdFreeTicketsOnce()
    {
        string data = NewProfile();
        JObject fresh = Profile(data);
        // The old save key gets a JSON with levelCheckpoint 40 and NewVersionReward false; the
        // obscured V2 key gets the fresh profile with levelCheckpoint 60.
        EditPrefs(data, p =>
        {
            p[UserManager.USER_SAVEKEY] = "{\"levelCheckpoint\":40,\"NewVersionReward\":false}";
            fresh["levelCheckpoint"] = 60;
            p["ObscuredPrefs." + UserManager.USER_SAVEKEY_V2] = fresh.ToString(Newtonsoft.Json.Formatting.None);
        });
        string first = Run(Start + "screen", data)[0];
        Assert.Contains("NewWorldRewardDialog", first);
        // The dialog must turn 40 worlds into 30 tickets and 60 stages into 15 tickets.
        Assert.Contains("通关了40个世界，得到30免广告券", first);
        Assert.Contains("通关了60个关卡，得到15免广告券", first);
        Assert.Equal(1, (int)Profile(data)["levelCheckpoint"]);
        // A second run on the same data must not show the dialog, so the conversion happens only
        // once.
        Assert.DoesNotContain("NewWorldRewardDialog", Run(Start + "screen", data)[0]);
    }
}
