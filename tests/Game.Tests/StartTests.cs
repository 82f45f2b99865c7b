/*
 * Covers the entry screen and basic navigation: starting the game into the battle scene, the
 * settings dialog from the entry screen, the bottom tabs, the Escape key on a dialog, a toast's
 * lifetime, and the network error shown when no time server URL is given.
 */
using Xunit;

public class StartTests : GameTest
{
    public StartTests(GameServerProcess server) : base(server) { }

    [Fact]
    public void StartButtonLoadsTheBattleSceneWithWorldWaveAndCurrencies()
    {
        // Three screens: the entry menu, the loading state right after the press, and the battle
        // scene a second later.
        string[] screens = Run("screen\nclick Entry/startGameBtn\nscreen\nwait 1\nscreen");
        Assert.Contains("Entry/startGameBtn [button]", screens[0]);
        Assert.Contains("Entry/settingsButton [button]", screens[0]);
        Assert.DoesNotContain("startGameBtn", screens[1]);
        Assert.Contains("Entry/progressText", screens[1]);
        Assert.Contains("Entry/progressSlider [slider", screens[1]);
        // No Entry node remains once the battle scene has loaded.
        Assert.DoesNotContain("Entry/", screens[2]);
        Assert.Contains("Canvas/BattleUI/stageText \"第1世界/第1波\"", screens[2]);
        Assert.Contains("Canvas/TopMenuUI/CoinText \"1000\"", screens[2]);
        Assert.Contains("Canvas/TopMenuUI/DiamondText \"100\"", screens[2]);
        // A fresh profile's currencies are 1000 coins, 100 diamonds and 10 equipment pieces, and
        // the character tab starts selected.
        Assert.Contains("Canvas/TopMenuUI/EquipmentPiecesText \"10\"", screens[2]);
        Assert.Contains("Canvas/BottomMenuUI/CharacterTge [toggle on]", screens[2]);
    }

    [Fact]
    public void SettingsButtonOpensTheSettingsDialogWithTheFallbackVersion()
    {
        string screen = Run("click Entry/settingsButton\nscreen")[0];
        // A new profile's sound volume is full, and the version field shows 0.
        Assert.Contains(Dialog + "SettingPopupDialog/SoundVolume [slider 1]", screen);
        Assert.Contains(Dialog + "SettingPopupDialog/VersionCode \"0\"", screen);
    }

    [Fact]
    public void BottomTabsOpenTheirWindows()
    {
        // Each tab press replaces the previous window, checked by the package window vanishing on
        // the map tab and the shop window on the character tab.
        string[] screens = Run(Start + "click Canvas/BottomMenuUI/PackageTge\nscreen\nclick Canvas/BottomMenuUI/MapTge\nscreen\n"
            + "click Canvas/BottomMenuUI/BuileEquipmentTge\nscreen\nclick Canvas/BottomMenuUI/ShopTge\nscreen\nclick Canvas/BottomMenuUI/CharacterTge\nscreen");
        Assert.Contains(Window + "PackagePageWindow/ArrangeBtn [button]", screens[0]);
        Assert.Contains(Window + "MapPageWindow/gameCopyEntry [button]", screens[1]);
        Assert.DoesNotContain("PackagePageWindow", screens[1]);
        Assert.Contains(Window + "BuildEquipmentWindow/CleanBtn [button]", screens[2]);
        Assert.Contains(Window + "ShopWindow/refreshRewardBtn [button]", screens[3]);
        Assert.Contains(Window + "CharacterWindow/ResetSkill [button]", screens[4]);
        Assert.DoesNotContain("ShopWindow", screens[4]);
    }

    [Fact]
    public void BackKeyClosesTheTopDialog()
    {
        // Escape acts as the back key and closes the settings dialog.
        string[] screens = Run(Start + "click Canvas/TopMenuUI/SettingBtn\nscreen\nkey Escape\nscreen");
        Assert.Contains("SettingPopupDialog", screens[0]);
        Assert.DoesNotContain("SettingPopupDialog", screens[1]);
    }

    [Fact]
    public void ToastShowsAndExpires()
    {
        // The dungeon entry is locked on a new profile, so the press raises a toast; after the
        // three-unit wait it is gone.
        string[] screens = Run(Start + "click Canvas/BottomMenuUI/MapTge\nclick " + Window + "MapPageWindow/gameCopyEntry\nscreen\nwait 3\nscreen");
        Assert.Contains("Toast(Clone)/ToastStr \"必须通关第20世界才能解锁副本\"", screens[0]);
        Assert.DoesNotContain("必须通关第20世界", screens[1]);
    }

    [Fact]
    public void WithoutTheTimeServerTheGameShowsTheNetworkError()
    {
        // Passing null as the server URL leaves the game without its time server, and the error
        // dialog appears; the same script with the normal server shows none.
        string screen = HostRun.Screens(HostRun.Run(Start + "screen", HostRun.NewDataDir(), null))[0];
        Assert.Contains("HttpErrorDialog", screen);
        Assert.DoesNotContain("HttpErrorDialog", Run(Start + "screen")[0]);
    }
}
