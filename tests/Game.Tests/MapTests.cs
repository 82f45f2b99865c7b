// Map and dungeons: world jump, dungeon entry and runs, results, monster atlas.
using System.Text.RegularExpressions;
using Xunit;

public class MapTests : GameTest
{
    public MapTests(GameServerProcess server) : base(server) { }

    /// <summary>
    /// These are command and path prefixes. Copies and Reward sit under the dungeon list and result
    /// dialogs.
    /// </summary>
    const string Map = "click Canvas/BottomMenuUI/MapTge\n";
    const string Copies = Dialog + "GameCopyDialog/Copies/";
    const string Reward = Dialog + "ShowGameCopyRewardDialog/";

    /// <summary>
    /// World buttons come three to a row. World(25) is row 8, M0; World(3) is row 0, M2; World(2)
    /// is row 0, M1.
    /// </summary>
    static string World(int n) => $"click {Window}MapPageWindow/loopListView/MapItemList_{(n - 1) / 3}/M{(n - 1) % 3}/enterMapBtn\n";

    /// <summary>Start, map tab, dungeon list, enter the copy and close the list.</summary>
    static string Enter(string copy) => Start + Map + $"click {Window}MapPageWindow/gameCopyEntry\n"
        + $"click {Copies}{copy}/enterGameCopyBtn\nclick {Dialog}GameCopyDialog/exitButton\n";

    /// <summary>A save past world 25, wave 4; a hero level (enemies follow it) and his five attributes.</summary>
    string Save(int checkpoint = 25, int level = 1, int attribute = 1)
    {
        // Each call edits its own new profile folder, so tests never share saved state.
        string dir = NewProfile();
        EditProfile(dir, p =>
        {
            p["levelCheckpoint"] = checkpoint;
            // Waves are stored from zero, so 3 is shown as wave 4, as in "第25世界/第4波".
            p["waveCheckPoint"] = 3;
            p["controlList"][0]["level"] = level;
            // With all five attributes at 500, the hero clears a wave within the 8 s waits. Level
            // 300 with attributes at 1 loses at once.
            foreach (string a in new[] { "Vit", "Agi", "Luk", "Intel", "Str" }) p["controlList"][0][a] = attribute;
        });
        return dir;
    }

    /// <summary>
    /// This takes the first run of digits after the label. If the label is missing, the group is
    /// empty and long.Parse throws a FormatException.
    /// </summary>
    static long Amount(string screen, string label) => long.Parse(Regex.Match(screen, label + @"(\d+)").Groups[1].Value);

    [Fact]
    public void WorldButtonsUpToTheCheckpointChangeTheStageAndADungeonAsksFirst()
    {
        // The steps are: a map screen, a jump to world 3, entry into the coin dungeon, then world
        // 2 clicked while inside it, which raises the change dialog. Closing that dialog must
        // leave the dungeon running.
        string[] screens = Run(Start + Map + "screen\n" + World(3) + "wait 0.1\nscreen\n"
            + $"click {Window}MapPageWindow/gameCopyEntry\nclick {Copies}Coin/enterGameCopyBtn\nclick {Dialog}GameCopyDialog/exitButton\n"
            + World(2) + "screen\n" + $"click {Dialog}ChangeGameCopyDialog/closeBtn\nscreen", Save());
        // Checkpoint 25 enables world 25 (row 8, M0) and leaves world 26 (row 8, M1) disabled.
        Assert.Contains("MapItemList_8/M0/enterMapBtn [button]", screens[0]);
        Assert.Contains("MapItemList_8/M1/enterMapBtn [button disabled]", screens[0]);
        Assert.Contains("stageText \"第3世界/第1波\"", screens[1]);
        Assert.Contains("ChangeGameCopyDialog/warningText \"是否停止挑战当前副本？\\n当前正在挑战：金币副本", screens[2]);
        // The close button cancels the jump, so the dungeon stage stays in place.
        Assert.DoesNotContain("ChangeGameCopyDialog", screens[3]);
        Assert.Contains("stageText \"金币副本第1波/共30波\"", screens[3]);
    }

    [Fact]
    public void DungeonsUnlockPastWorldTwentyAndEnteringSpendsAFreeRun()
    {
        // A checkpoint of exactly 20 still shows the lock toast, and the dungeon list does not
        // open.
        string locked = Run(Start + Map + $"click {Window}MapPageWindow/gameCopyEntry\nscreen", Save(checkpoint: 20))[0];
        Assert.Contains("ToastStr \"必须通关第20世界才能解锁副本\"", locked);
        Assert.DoesNotContain("GameCopyDialog", locked);

        string dir = Save();
        string[] screens = Run(Start + Map + $"click {Window}MapPageWindow/gameCopyEntry\nscreen\nclick {Copies}Coin/enterGameCopyBtn\nscreen", dir);
        // A fresh profile has 2 coin runs. Entering spends one before the battle starts.
        Assert.Contains("Coin/restCountText \"<color=#00ff00>剩余挑战次数:2</color>\"", screens[0]);
        Assert.Contains("SkeletonKing/enterGameCopyBtn [button]", screens[0]);
        Assert.Contains("Coin/restCountText \"<color=#00ff00>剩余挑战次数:1</color>\"", screens[1]);
        Assert.Contains("Coin/battleingText \"挑战中\"", screens[1]);
        Assert.Contains("stageText \"金币副本第1波/共30波\"", screens[1]);
        // The spent run and the daily dungeon mission counter are both written to the prefs file.
        EditPrefs(dir, prefs =>
        {
            Assert.Equal(1, (int)prefs["COIN_GAME_COPY_KEY_REST_COUNT"]);
            Assert.Equal(1, (int)prefs["DAILY_MISSION_PASS_GAME_COPY_KEY"]);
        });
    }

    [Fact]
    public void NoRunLeftIsRefusedATicketIsSpentAndANewDayRefills()
    {
        string dir = Save();
        EditPrefs(dir, prefs =>
        {
            prefs["COIN_GAME_COPY_KEY_REST_COUNT"] = 0;
            prefs["DIAMOND_GAME_COPY_REST_COUNT"] = 0;
            prefs["DIAMOND_GAME_COPY_TICKET"] = 1;
            prefs["EXP_GAME_COPY_KEY_REST_COUNT"] = 0;
            prefs["EXP_GAME_COPY_TICKET"] = 3;
            // The experience date is set to yesterday. The screen then shows 5 runs despite the
            // stored 0, so a past date refills the count.
            prefs["EXP_GAME_COPY_KEY_DATE"] = "{\"saveDate\":" + TimeUtils.ConvertToTimeStamp(System.DateTime.Now.AddDays(-1)) + "}";
        });
        string[] screens = Run(Start + Map + $"click {Window}MapPageWindow/gameCopyEntry\nscreen\nclick {Copies}Coin/enterGameCopyBtn\nscreen\n"
            + $"click {Copies}Diamond/enterGameCopyBtn\nscreen", dir);
        Assert.Contains("Coin/restCountText \"<color=#ff0000>今日挑战次数已用完</color>\"", screens[0]);
        // The diamond count is 0 with 1 ticket, and 1 run is shown, so tickets count as runs.
        Assert.Contains("Diamond/restCountText \"<color=#00ff00>剩余挑战次数:1</color>\"", screens[0]);
        Assert.Contains("Experience/restCountText \"<color=#00ff00>剩余挑战次数:5</color>\"", screens[0]);
        Assert.Contains("ToastStr \"该副本今日挑战次数已用尽~\"", screens[1]);
        // A refused entry leaves the saved world 25, wave 4 in place.
        Assert.Contains("stageText \"第25世界/第4波\"", screens[1]);
        Assert.Contains("stageText \"钻石副本第1波/共30波\"", screens[2]);
        EditPrefs(dir, prefs =>
        {
            // Entering the diamond dungeon used up its only ticket.
            Assert.Equal(0, (int)prefs["DIAMOND_GAME_COPY_TICKET"]);
            Assert.Equal(0, (int)prefs["COIN_GAME_COPY_KEY_REST_COUNT"]);
        });
    }

    /// <summary>
    /// One wave of each thirty-wave dungeon with a strong hero, then leaving it through the map:
    /// the result totals what the wave gave (the saved currency rose by as much).
    /// </summary>
    [Theory]
    [InlineData("Coin", "金币副本", "金币:", "coin", 1000)]
    [InlineData("Diamond", "钻石副本", "钻石:", "Diamond", 100)]
    [InlineData("Experience", "经验副本", "经验:", null, 0)]
    [InlineData("Equipment", "装备副本", "装备碎片:", "equipmentPiece", 10)]
    [InlineData("Gemstone", "宝石副本", "宝石碎片:", "gemstonePiece", 10)]
    public void ThirtyWaveDungeonRewardsEachWave(string copy, string name, string label, string field, long before)
    {
        // "before" is the saved amount the currency starts from. Experience has no currency field,
        // so its row checks the hero's level instead.
        string dir = Save(attribute: 500);
        // After 8 s the first wave is cleared. World(25) plus okBtn then leaves the dungeon and
        // opens the result.
        string[] screens = Run(Enter(copy) + "screen\nwait 8\nscreen\n" + World(25) + $"click {Dialog}ChangeGameCopyDialog/okBtn\nscreen", dir);
        Assert.Contains($"stageText \"{name}第1波/共30波\"", screens[0]);
        Assert.Contains($"stageText \"{name}第2波/共30波\"", screens[1]);
        Assert.Contains(Reward + "rewardText \"挑战副本共获得如下奖励： \\n", screens[2]);
        long amount = Amount(screens[2], label);
        Assert.True(amount > 0);
        // Leaving through the map lands on wave 1 of the chosen world, not on the saved wave 4.
        Assert.Contains("stageText \"第25世界/第1波\"", screens[2]);
        // For example, a coin result of 37 requires a saved coin total of 1037.
        if (field != null) Assert.Equal(before + amount, (long)Profile(dir)[field]);
        else Assert.True((int)Profile(dir)["controlList"][0]["level"] > 1);
    }

    [Fact]
    public void SkeletonKingIsOneWaveOfGemRollsAndEndsBackAtTheCheckpoint()
    {
        string dir = Save(attribute: 500);
        // The one-wave dungeon ends by itself within 8 s. The next 5 s show the normal battle
        // running again.
        string[] screens = Run(Enter("SkeletonKing") + "screen\nwait 8\nscreen\nwait 5\nscreen", dir);
        Assert.Contains("stageText \"骷髅王第1波/共1波\"", screens[0]);
        Assert.Contains(Reward + "rewardText \"挑战副本共获得如下奖励： \\n宝石:", screens[1]);
        Assert.True(Amount(screens[1], "宝石:") > 0);
        // Back at the saved world and wave, and the battle there goes on.
        Assert.Contains("stageText \"第25世界/第4波\"", screens[1]);
        Assert.Contains("stageText \"第25世界/第4波\"", screens[2]);
        // The run does not move the saved checkpoint.
        Assert.Equal(25, (int)Profile(dir)["levelCheckpoint"]);
    }

    [Fact]
    public void AWorldConfirmedAfterTheRunEndedUnderTheDialogIsStillEntered()
    {
        // World(3) is clicked right after entry, so its confirm dialog is still open when the run
        // ends underneath it.
        string[] screens = Run(Enter("SkeletonKing") + World(3) + "wait 8\nscreen\n" + $"click {Reward}okBtn\nclick {Dialog}ChangeGameCopyDialog/okBtn\nscreen", Save(attribute: 500));
        Assert.Contains("ChangeGameCopyDialog/okBtn [button]", screens[0]);
        Assert.Contains(Reward + "rewardText \"挑战副本共获得如下奖励： \\n宝石:", screens[0]);
        // Confirming the late jump opens a second result that shows nothing gained, and still
        // moves to world 3.
        Assert.Contains(Reward + "rewardText \"未获得任何奖励\"", screens[1]);
        Assert.DoesNotContain("ChangeGameCopyDialog", screens[1]);
        Assert.Contains("stageText \"第3世界/第1波\"", screens[1]);
    }

    [Fact]
    public void ResultDoublesItsCurrenciesThroughTheRewardedAd()
    {
        string dir = Save(attribute: 500);
        string[] screens = Run(Enter("Coin") + "wait 8\n" + World(3) + $"click {Dialog}ChangeGameCopyDialog/okBtn\nscreen\n"
            + $"click {Reward}doubleRewardBtn\nwait 0.1\nscreen", dir);
        long coin = Amount(screens[0], "金币:");
        Assert.Contains(Reward + "doubleRewardBtn [button]", screens[0]);
        Assert.Contains("stageText \"第3世界/第1波\"", screens[0]);
        Assert.DoesNotContain("ShowGameCopyRewardDialog", screens[1]);
        // The ad pays the result once more. For example, a result of 50 gives 1000 + 2 × 50 =
        // 1100.
        Assert.Equal(1000 + 2 * coin, (long)Profile(dir)["coin"]);
    }

    [Fact]
    public void ALostRunWithNothingGainedOffersNoDoubleAndReturnsToTheCheckpoint()
    {
        // Enemies follow the hero's level: a level-300 hero with no attribute points loses at once.
        string dir = Save(level: 300);
        // Within 6 s the run is lost and its result is already showing.
        string screen = Run(Enter("Coin") + "wait 6\nscreen", dir)[0];
        Assert.Contains(Reward + "rewardText \"未获得任何奖励\"", screen);
        Assert.DoesNotContain(Reward + "doubleRewardBtn", screen);
        Assert.Contains("stageText \"第25世界/第4波\"", screen);
        // The lost run is still spent, from 2 down to 1.
        EditPrefs(dir, prefs => Assert.Equal(1, (int)prefs["COIN_GAME_COPY_KEY_REST_COUNT"]));
    }

    [Fact]
    public void MonsterAtlasTabsListEachConfigAndACardOpensItsStatsAndSkills()
    {
        const string Atlas = Dialog + "MonsterAtlasDialog/";
        // The steps open the atlas, open the second card of the first row, close the detail dialog
        // and switch to the skeleton-dungeon tab.
        string[] screens = Run(Start + "click Canvas/BattleUI/monsterAtlasBtn\nscreen\n"
            + $"click {Atlas}loopListView/MonsterAtlasContainer_0/A1/atlasBtn\nscreen\nclick {Dialog}MonsterDetailDialog/closeBtn\n"
            + $"click {Atlas}skeletonGameCopyBtn\nscreen");
        Assert.Contains("MonsterAtlasContainer_0/A0/monsterName \"哥布林\"", screens[0]);
        Assert.Contains("MonsterAtlasContainer_1/A0/monsterName \"哥布林首领\"", screens[0]);
        // The second row holds a single entry, so A1 must not exist there.
        Assert.DoesNotContain("MonsterAtlasContainer_1/A1", screens[0]);
        Assert.Contains("MonsterDetailDialog/monsterName \"骷髅弓手\"", screens[1]);
        Assert.Contains("MonsterDetailDialog/strAgainstItem/leftValueText \"3\"", screens[1]);
        Assert.Contains("MonsterDetailDialog/vitAgainstItem/rightValueText \"0.4\"", screens[1]);
        Assert.Contains("MonsterDetailDialog/Skills/0/skillName \"雷击\"", screens[1]);
        Assert.Contains("MonsterDetailDialog/Skills/1/probText \"50%\"", screens[1]);
        Assert.Contains("MonsterAtlasContainer_0/A0/monsterName \"骷髅王\"", screens[2]);
        // The skeleton tab has one row, and the earlier detail dialog stays closed.
        Assert.DoesNotContain("MonsterAtlasContainer_1", screens[2]);
        Assert.DoesNotContain("MonsterDetailDialog", screens[2]);
    }
}
