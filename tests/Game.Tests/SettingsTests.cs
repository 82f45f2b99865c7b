// Settings, TapTap login, save upload/download, CDK codes, rewarded ads.
using System.Net;
using System.Net.Sockets;
using Xunit;

public class SettingsTests : GameTest
{
    /// <summary>
    /// Path prefix of the settings dialog; the script constants below are concatenated into longer
    /// scripts, so each one ends in a newline.
    /// </summary>
    const string S = Dialog + "SettingPopupDialog/";
    /// <summary>
    /// Enters the battle screen through Start and then opens the settings dialog, which every
    /// script in this class acts on next.
    /// </summary>
    const string Open = Start + "click Canvas/TopMenuUI/SettingBtn\n";
    /// <summary>
    /// Kept as its own constant because upload and download are offered only after login; the login
    /// test shows the upload panel is absent before it.
    /// </summary>
    const string Login = "click " + S + "TapTapLogin\n";
    /// <summary>
    /// Logs in, opens the upload panel and confirms; the one-second wait lets the upload's reply
    /// toast reach the next screen.
    /// </summary>
    const string Upload = Login + "click " + S + "UploadUserInfo\nclick " + S + "UploadPanel/UploadBtn\nwait 1\n";
    /// <summary>
    /// Opens the character window's reset-properties ad panel and presses its show-ad button; the
    /// short wait lets the ad result arrive before the next command.
    /// </summary>
    const string Ad = "click " + Window + "CharacterWindow/ResetProperty\nclick " + Window + "CharacterWindow/ResetADPanel/ShowAdBtn\nwait 0.2\n";

    public SettingsTests(GameServerProcess server) : base(server) { }

    [Fact]
    public void SettingsSetVolumesSpeedAndAutoPassKeptAcrossRestartAndExitQuits()
    {
        string data = HostRun.NewDataDir();
        // Calls HostRun directly with the server URL so the raw output, not only the screens, can
        // be searched for StageEnd; the auto-pass toggle starts on and this click turns it off.
        string output = HostRun.Run(Open + $"type {S}SoundVolume 0.3\ntype {S}EffectVolume 0.6\ntype {S}GameSpeed 2\n" +
            $"click {S}autoPassToggle\nscreen\nclick {S}ConfirmBtn\nwait 100\nscreen\n" +
            $"click Canvas/TopMenuUI/SettingBtn\nclick {S}ExitGameBtn\nscreen\n", data, server.Url);
        string[] screens = HostRun.Screens(output);
        Assert.Equal(2, screens.Length); // the game quit before the last screen
        Assert.Contains("GameSpeedText \"游戏加速:2\"", screens[0]);
        Assert.Contains("VersionCode \"0\"", screens[0]); // getVersionCode answers nothing off Android
        // The long wait lets a stage end, which the raw output records as StageEnd.
        Assert.Contains("StageEnd", output);
        Assert.Contains("stageText \"第1世界", screens[1]); // auto-pass off: the stage restarts

        // A second run on the same data dir opens settings from the entry screen, proving the
        // slider and toggle values were saved; auto-restart was never clicked and stays on.
        string again = Run($"click Entry/settingsButton\nscreen", data)[0];
        Assert.Contains("SoundVolume [slider 0.3]", again);
        Assert.Contains("EffectVolume [slider 0.6]", again);
        Assert.Contains("autoPassToggle [toggle off]", again);
        Assert.Contains("autoRestartToggle [toggle on]", again);
    }

    [Fact]
    public void AutoRestartOffStopsOnTheGameOverScreen()
    {
        string data = NewProfile();
        // Checkpoint 40 puts the player on a late stage, so within the wait the run ends, and with
        // auto-restart off the game-over button stays on screen.
        EditProfile(data, p => p["levelCheckpoint"] = 40);
        string screen = Run(Open + $"click {S}autoRestartToggle\nclick {S}ConfirmBtn\nwait 40\nscreen", data)[0];
        Assert.Contains("gameOverUI/gameOverBtn", screen);
    }

    [Fact]
    public void TapTapLoginSetsTheUserAndUnlocksUpload()
    {
        // Three screens: upload pressed before login (refused with a toast and no panel), upload
        // after login (panel shown), and a second login press, which only toasts that the account
        // is already logged in.
        string[] screens = Run(Open + $"click {S}UploadUserInfo\nwait 0.1\nscreen\n" + Login +
            $"click {S}UploadUserInfo\nscreen\nclick {S}TapTapLogin\nwait 0.1\nscreen");
        Assert.Contains("ToastStr \"请先登录TapTap账户后操作\"", screens[0]);
        Assert.DoesNotContain("UploadPanel/UploadBtn", screens[0]);
        Assert.Contains("TapLoginText \"账号已登录\"", screens[1]);
        Assert.Contains("UploadPanel/UploadBtn [button]", screens[1]);
        Assert.Contains("ToastStr \"账号已登录\"", screens[2]);
    }

    [Fact]
    public void UploadSaveToastsSuccessAndFailsWhenTheServerIsDown()
    {
        // With the live test server the upload succeeds, the success toast shows and the panel
        // with its button is closed.
        string ok = Run(Open + Upload + "screen")[0];
        Assert.Contains("ToastStr \"上传存档成功！\"", ok);
        Assert.DoesNotContain("UploadPanel/UploadBtn", ok);

        // Binding port 0 lets the OS pick a free loopback port; stopping the listener right away
        // leaves a port number with nothing listening, so the upload's connection fails.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int closed = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        // A new data dir and the dead URL go straight to HostRun.Run; on failure the upload panel
        // is left open.
        string down = HostRun.Screens(HostRun.Run(Open + Upload + "screen", HostRun.NewDataDir(), "http://127.0.0.1:" + closed))[0];
        Assert.Contains("ToastStr \"上传存档失败！\"", down);
        Assert.Contains("UploadPanel/UploadBtn", down);
    }

    [Fact]
    public void DownloadSaveReplacesTheLocalOneAndQuits()
    {
        string data = NewProfile();
        // The profile uploads at checkpoint 3, then the local copy is set back to 1 so the
        // download's effect can be seen.
        EditProfile(data, p => p["levelCheckpoint"] = 3);
        Run(Open + Upload, data);
        EditProfile(data, p => p["levelCheckpoint"] = 1);

        // Login is needed first, as for upload; the one-second wait gives the download time to
        // finish.
        string[] screens = Run(Open + Login + $"click {S}DownloadUserInfo\nclick {S}DownloadPanel/DownloadBtn\nwait 1\nscreen", data);
        Assert.Empty(screens); // quit on download
        // The saved profile now holds checkpoint 3 from the server, and a fresh start shows world
        // 3.
        Assert.Equal(3, (int)Profile(data)["levelCheckpoint"]);
        Assert.Contains("stageText \"第3世界", Run(Start + "screen", data)[0]);
    }

    [Fact]
    public void CdkCodeGrantsItsRewardsOnce()
    {
        string data = HostRun.NewDataDir();
        // The same code is redeemed twice in one run; only the first grants rewards.
        string[] screens = Run(Open + $"type {S}CdkGo/Cdkinput HEROGIFT\nclick {S}CdkGo/CdkBtn\nwait 0.5\nscreen\nclick {S}CdkGo/CdkBtn\nwait 0.5\nscreen", data);
        Assert.Contains("ToastStr \"兑换成功！\"", screens[0]);
        // 1000 starting coins plus the code's 200 gives 1200, which the top bar formats as 1.20k;
        // diamonds go from 100 to 110.
        Assert.Contains("CoinText \"1.20k\"", screens[0]);
        Assert.Contains("DiamondText \"110\"", screens[0]);
        Assert.Contains("ToastStr \"这个兑换码已经使用过了\"", screens[1]);
        Assert.Contains("CoinText \"1.20k\"", screens[1]);
        // The saved coin count is the raw 1200, confirming the second redemption added nothing.
        Assert.Equal(1200, (long)Profile(data)["coin"]);
    }

    [Fact]
    public void CdkUnknownCodeAndNewerVersionAreRefused()
    {
        string data = HostRun.NewDataDir();
        // An unknown code and a code meant for a newer version both fail with the same toast.
        string[] screens = Run(Open + $"type {S}CdkGo/Cdkinput NOPE\nclick {S}CdkGo/CdkBtn\nwait 0.5\nscreen\n" +
            $"type {S}CdkGo/Cdkinput NEXTVERSION\nclick {S}CdkGo/CdkBtn\nwait 0.5\nscreen", data);
        Assert.Contains("ToastStr \"兑换码校验失败\"", screens[0]);
        // Splitting on the failure text and subtracting one counts its occurrences: two copies of
        // the toast on the second screen, one per attempt.
        Assert.Equal(2, screens[1].Split("兑换码校验失败").Length - 1);
        Assert.Contains("CoinText \"1000\"", screens[1]);
        // A refused code leaves no pref entry under its name, so nothing records it as used.
        EditPrefs(data, prefs => Assert.Null(prefs["NEXTVERSION"]));
    }

    [Fact]
    public void RewardedAdVerifiesThroughTheAdSdkAndCountsTheView()
    {
        string data = NewProfile();
        // With the free-reset pref at 0 the reset goes through the ad panel that the Ad script
        // presses.
        EditPrefs(data, prefs => prefs[CharacterWindow.FREE_PROPERTY_RESET_KEY] = 0);
        string screen = Run(Start + Ad + "screen", data)[0];
        // The saved todayLookAdCount is the remaining quota, lowered by this view, and the toast
        // reports the same number.
        Assert.Contains("ToastStr \"今日广告资源剩余49\"", screen);
        Assert.DoesNotContain("ResetADPanel", screen); // the caller's action ran
        Assert.Equal(49, (int)Profile(data)["todayLookAdCount"]);
        EditPrefs(data, prefs =>
        {
            // Both ad counters in prefs record the one view.
            Assert.Equal(1, (int)prefs["DAILY_MISSION_SEE_AD_KEY"]);
            Assert.Equal(1, (int)prefs["LookAdCount"]);
        });
    }

    [Fact]
    public void AdTicketThenBlessingThenDailyLimit()
    {
        string data = NewProfile();
        // One ad ticket is set in both the SkipAd pref and the profile's SkipAdCount, and today's
        // ad quota is zero with lastAdDate set to now so the zero counts as today's.
        EditPrefs(data, prefs => { prefs[CharacterWindow.FREE_PROPERTY_RESET_KEY] = 0; prefs["SkipAd"] = 1; });
        EditProfile(data, p =>
        {
            p["SkipAdCount"] = 1;
            p["todayLookAdCount"] = 0;
            p["lastAdDate"] = TimeUtils.ConvertToTimeStamp(System.DateTime.Now);
        });
        // Three identical ad attempts: the first spends the ticket, the second is skipped by the
        // blessing, the third hits the used-up daily quota.
        string[] screens = Run(Start + Ad + "screen\n" + Ad + "screen\n" + Ad + "screen", data);
        Assert.Contains("ToastStr \"使用了广告券，已跳过广告领取奖励！当前剩余广告券0个\"", screens[0]);
        Assert.DoesNotContain("ResetADPanel", screens[0]);
        Assert.Contains("ToastStr \"恭喜你获得了神秘魔法的祝福，跳过广告领取奖励！\"", screens[1]);
        Assert.DoesNotContain("ResetADPanel", screens[1]);
        Assert.Contains("ToastStr \"每日广告次数已用尽\"", screens[2]);
        Assert.Contains("ResetADPanel/ShowAdBtn", screens[2]); // no reward: the panel stays
        // Both ticket stores end at zero and LookAdCount is never written, so neither skip counted
        // as an ad view.
        Assert.Equal(0, (int)Profile(data)["SkipAdCount"]);
        EditPrefs(data, prefs =>
        {
            Assert.Equal(0, (int)prefs["SkipAd"]);
            Assert.Null(prefs["LookAdCount"]);
        });
    }
}
