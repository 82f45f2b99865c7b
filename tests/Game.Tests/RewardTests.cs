/*
 * Covers daily missions, sign-in, online and offline rewards, and the clock checks. Each test
 * seeds prefs and profile fields, runs the host, and checks both the printed screens and the saved
 * data. Past dates are written with TimeUtils.ConvertToTimeStamp through DaysAgo. The offline-time
 * and clock tests start their own GameServerProcess with an offset, or use no server, and call
 * HostRun directly so the host is pointed at that URL.
 */
using System;
using Newtonsoft.Json.Linq;
using Xunit;

public class RewardTests : GameTest
{
    public RewardTests(GameServerProcess server) : base(server) { }

    const string Missions = Dialog + "DailyMissionDialog/loopListView/DailyMissionItem_";
    const string Signin = Dialog + "SigninRewardDialog/";
    const string Online = Dialog + "OnlineRewardDialog/";
    const string Offline = Dialog + "OfflineRewardDialog/";

    /// <summary>
    /// DaysAgo(1) is this same time of day, yesterday.
    /// </summary>
    static long DaysAgo(double days) => TimeUtils.ConvertToTimeStamp(DateTime.Now.AddDays(-days));

    [Fact]
    public void DailyMissionClaimPaysOnceAndGoSwitchesTab()
    {
        string data = NewProfile();
        // A counter of 100 completes mission 0, shown as 100/100.
        EditPrefs(data, p => p["DAILY_MISSION_DEFEAT_ENEMY_KEY"] = 100);
        // Mission 0 is claimed, then clicked once more while disabled. Mission 1's go button then
        // switches to the bag page.
        string[] screens = Run(Start + "click Canvas/BattleUI/dailyMissionBtn\nscreen\nclick " + Missions + "0/interactionButton\nscreen\n"
            + "click " + Missions + "0/interactionButton\nclick " + Missions + "1/interactionButton\nscreen", data);
        Assert.Contains(Missions + "0/progressText \"100/100\"", screens[0]);
        Assert.Contains(Missions + "0/buttonText \"领取奖励\"", screens[0]);
        Assert.Contains(Missions + "1/buttonText \"前往\"", screens[0]);
        Assert.Contains(Missions + "0/interactionButton [button disabled]", screens[1]);
        Assert.Contains(Missions + "0/buttonText \"已完成\"", screens[1]);
        Assert.Contains("ToastStr \"获取金币:40\"", screens[1]);
        Assert.DoesNotContain("DailyMissionDialog", screens[2]);
        Assert.Contains(Window + "PackagePageWindow/", screens[2]);
        // 1040 = 1000 + 40, so the second click paid nothing.
        Assert.Equal(1040, (long)Profile(data)["coin"]);
        Assert.Equal(new[] { 0 }, Profile(data)["alreadyGetDailyRewardList"].ToObject<int[]>());
    }

    [Fact]
    public void DailyMissionsResetOnANewDay()
    {
        string data = NewProfile();
        EditPrefs(data, p => p["DAILY_MISSION_DEFEAT_ENEMY_KEY"] = 100);
        // With yesterday's refresh date and mission 0 claimed, the list must reset. The screen
        // check shows progress 0/100, and the saved check shows an empty claimed list.
        EditProfile(data, u => { u["dailyMissionRefreshDate"] = DaysAgo(1); u["alreadyGetDailyRewardList"] = new JArray(0); });
        string screen = Run(Start + "click Canvas/BattleUI/dailyMissionBtn\nscreen", data)[0];
        Assert.Contains(Missions + "0/progressText \"0/100\"", screen);
        Assert.Contains(Missions + "0/buttonText \"前往\"", screen);
        Assert.Empty(Profile(data)["alreadyGetDailyRewardList"]);
    }

    [Fact]
    public void SigninPaysDoubleThroughTheAdOnceADayAndTheNextDayGoesOn()
    {
        string data = NewProfile();
        string[] screens = Run(Start + "click Canvas/TopMenuUI/SigninBtn\nscreen\nclick " + Signin + "AdRewardBtn\nscreen\n"
            + "click " + Signin + "applyReward\nscreen", data);
        Assert.Contains(Signin + "Items/Day0/RewardName \"金币\"", screens[0]);
        Assert.Contains(Signin + "applyRewardText \"领取奖励\"", screens[0]);
        Assert.Contains(Signin + "applyRewardText \"已领取\"", screens[1]);
        Assert.Contains(Signin + "applyReward [button disabled]", screens[1]);
        // The ad pays the day's coin twice, giving 1040, shown as 1.04k.
        Assert.Contains("CoinText \"1.04k\"", screens[2]);
        Assert.Equal(1040, (long)Profile(data)["coin"]);

        // Moving the sign-in date back one day lets the second day be claimed.
        EditProfile(data, u => u["alreadySigninRewardDate"] = DaysAgo(1));
        screens = Run(Start + "click Canvas/TopMenuUI/SigninBtn\nscreen\nclick " + Signin + "applyReward\nscreen", data);
        Assert.Contains(Signin + "applyRewardText \"领取奖励\"", screens[0]);
        Assert.Contains("ToastStr \"获取经验值:", screens[1]);
        Assert.Equal(new[] { 1, 2 }, Profile(data)["alreadySigninRewardList"].ToObject<int[]>());
    }

    [Fact]
    public void OnlineRewardTierPaysDoubleThroughTheAdAndTheNextTierStarts()
    {
        string data = NewProfile();
        EditProfile(data, u =>
        {
            // 130 s already counted makes the tier claimable at start, as shown by the onlineText
            // check.
            u["nextOnlineRewardSeconds"] = 130;
            u["currentOnlineReward"] = JObject.FromObject(new { Name = "金币", rewardEnum = 2, equipmentLevel = 2 });
        });
        string[] screens = Run(Start + "screen\nclick Canvas/TopMenuUI/OnlineRewardsBtn\nwait 0.1\nscreen\nclick " + Online + "DoubleRwardBtn\nwait 0.1\nscreen\n"
            + "click " + Online + "applyRewardBtn\nclick " + Online + "DoubleRwardBtn\nwait 0.1\nscreen", data);
        Assert.Contains("TopMenuUI/onlineText \"可领取\"", screens[0]);
        Assert.Contains(Online + "onlineRewardItem/RewardName \"金币\"", screens[1]);
        Assert.Contains(Online + "applyRewardBtn [button]", screens[1]);
        Assert.Contains("CoinText \"1.04k\"", screens[2]);
        Assert.Contains(Online + "timeText \"04:5", screens[2]);
        // After the doubled claim, the next tier's timer runs and the button is disabled. The
        // second ad click pays nothing, so coin stays 1040.
        Assert.Contains(Online + "applyRewardBtn [button disabled]", screens[3]);
        Assert.Contains("CoinText \"1.04k\"", screens[3]);
        var profile = Profile(data);
        Assert.Equal(1040, (long)profile["coin"]);
        Assert.Equal((int)OnlineRewardEnum.min2, (int)profile["alreadyGetOnlineReward"]);
    }

    [Fact]
    public void OfflineRewardIsCappedAtEightHoursAndPaidOnce()
    {
        string data = NewProfile();
        // Timestamps are in milliseconds, so this moves the exit time back 600 minutes, or 10
        // hours.
        EditProfile(data, u => u["lastExitGameDate"] = (long)u["lastExitGameDate"] - 600 * 60000L);
        string[] screens = Run(Start + "screen\nclick " + Offline + "applyReward\nscreen", data);
        // The cap is 8 h, or 480 minutes. At one kill per 2 minutes that is 240 kills, and at 2
        // coin per kill it is 480 coin.
        Assert.Contains(Offline + "coinRewardText \"离线期间共击败240个怪物\\n奖励\\n480金币\\n56640经验\"", screens[0]);
        Assert.DoesNotContain("OfflineRewardDialog", screens[1]);
        Assert.Contains("ToastStr \"获取金币:480\"", screens[1]);
        var profile = Profile(data);
        Assert.True((long)profile["coin"] >= 1480);
        // Claiming resets the exit time, so the next run offers no offline reward.
        Assert.True((long)profile["lastExitGameDate"] > TimeUtils.ConvertToTimeStamp(DateTime.Now.AddMinutes(-5)));
        Assert.DoesNotContain("OfflineRewardDialog", Run(Start + "screen", data)[0]);
    }

    [Fact]
    public void OfflineTimeFromTheServerClockPaysDoubleThroughTheAd()
    {
        string data = NewProfile();
        // With the server 20 minutes ahead, the just-written exit time counts as 20 minutes
        // offline: 10 kills and 20 coin.
        using var ahead = new GameServerProcess(20 * 60);
        string output = HostRun.Run(Start + "screen\nclick " + Offline + "AdRewardBtn\nscreen", data, ahead.Url);
        string[] screens = HostRun.Screens(output);
        Assert.Contains("离线期间共击败10个怪物\\n奖励\\n20金币", screens[0]);
        Assert.DoesNotContain("OfflineRewardDialog", screens[1]);
        Assert.True((long)Profile(data)["coin"] >= 1080); // 2 × (20 + 10 kills × 2)
    }

    [Fact]
    public void ClockErrorsShowTheirDialogsAndQuit()
    {
        string data = NewProfile();
        using (var wrongClock = new GameServerProcess(3600))
        {
            // A server an hour ahead raises the time error. Its button quits, so only one screen
            // is printed.
            string[] screens = HostRun.Screens(HostRun.Run(Start + "screen\nclick " + Dialog + "LastTimeErrorDialog/button\nscreen", data, wrongClock.Url));
            Assert.Contains("LastTimeErrorDialog/Message \"系统时间异常", screens[0]);
            Assert.Single(screens);
            Assert.Equal(1, (int)Profile(data)["TimeErrorCountV2"]);
            // A second start against the same server raises the error count to 2.
            HostRun.Run(Start, data, wrongClock.Url);
        }
        Assert.Equal(2, (int)Profile(data)["TimeErrorCountV2"]);
        string[] repeated = Run(Start + "screen\nwait 3.5\nscreen", data);
        // At a count of 2, the host shows the data error countdown and quits before the second
        // screen.
        Assert.Contains("DataErrorDialog/Countdown \"2\"", repeated[0]);
        Assert.Single(repeated);

        // With no server and a fresh folder, the host quits before any screen.
        string[] http = HostRun.Screens(HostRun.Run(Start + "click " + Dialog + "HttpErrorDialog/button\nscreen", HostRun.NewDataDir(), null));
        Assert.Empty(http);
    }

    [Fact]
    public void HeartbeatFaultsGameTimeRunningAheadOfServerTime()
    {
        // The host runs 600 s of game time in far less real time, as a sped-up clock would.
        string[] screens = Run(Start + "wait 301\nscreen\nwait 300\nscreen");
        // After 301 s nothing has been flagged. After 601 s the error dialog is up.
        Assert.DoesNotContain("LastTimeErrorDialog", screens[0]);
        Assert.Contains("LastTimeErrorDialog/button [button]", screens[1]);
    }
}
