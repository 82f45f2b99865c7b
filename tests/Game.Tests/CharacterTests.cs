/*
 * Scripts the game host through clicks, drags, typing and waits on the character window, then
 * checks the text each `screen` printed and the profile the game saved. Tests that need set-up
 * seed a folder with NewProfile and adjust it with EditProfile. Some run the host again on the
 * same folder to check the saved state after a restart. Run returns one string per `screen`
 * command in script order, so s[0], s[1] and s[2] match the screens as written.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

public class CharacterTests : GameTest
{
    public CharacterTests(GameServerProcess server) : base(server) { }

    const string W = Window + "CharacterWindow/";
    const string Group = W + "PlayerGroup/";
    const string Fireball = W + "skillLoopListView/CharacterSkillList_2/S2/";
    const string Details = W + "SkillDetailsPanel/";

    /// <summary>
    /// Saved hero order: the placementControlIndex of each controlList entry, in list order, read
    /// fresh from the data folder on each call.
    /// </summary>
    static int[] Order(string dir) => Profile(dir)["controlList"].Select(c => (int)c["placementControlIndex"]).ToArray();

    [Fact]
    public void HeroesAreAddedSelectedAndReorderedByDrag()
    {
        string dir = NewProfile();
        // At checkpoint 16 all three adds succeed, giving four heroes; the next test shows
        // checkpoint 8 allowing only one add.
        EditProfile(dir, p => p["levelCheckpoint"] = 16);
        string[] s = Run(Start + $"click {Group}AddPlayerBtn\nclick {Group}AddPlayerBtn\nclick {Group}AddPlayerBtn\n"
            + $"click {Group}CharacterSelectItem1(Clone)/Character\nclick {W}HalfPowerBtn\nclick {W}ConfirmPropertyBtn\nscreen\n"
            + $"click {Group}CharacterSelectItem(Clone)/Character\nscreen\n"
            + $"drag {Group}CharacterSelectItem3(Clone)/Character {Group}CharacterSelectItem(Clone)/Character\nwait 0.2\nscreen", dir);
        Assert.Contains($"{Group}CharacterSelectItem1(Clone)/Character [toggle on]", s[0]);
        Assert.Contains($"{Group}CharacterSelectItem3(Clone)/Character [toggle off]", s[0]);
        // Power goes from 1 to 4, so the half button spent 3 points on the selected hero.
        Assert.Contains(W + "Power \"4\"", s[0]);
        Assert.DoesNotContain("AddPlayerBtn", s[0]);
        Assert.Contains(W + "Power \"1\"", s[1]);
        Assert.Contains("ToastStr \"角色排列将在下回合生效\"", s[2]);
        // Dropping hero 3 on hero 0 swaps those two in the saved order, leaving heroes 1 and 2 in
        // place.
        Assert.Equal(new[] { 3, 1, 2, 0 }, Order(dir));

        string after = Run(Start + "screen", dir)[0];
        // After a restart the items must be listed in the saved order: each name's first position
        // in the printed screen must be found, and the positions must rise. The screen is passed
        // as the failure message.
        int[] shown = new[] { "3(Clone)", "1(Clone)", "2(Clone)", "(Clone)/" }.Select(n => after.IndexOf(Group + "CharacterSelectItem" + n)).ToArray();
        Assert.True(shown.All(i => i >= 0) && shown.SequenceEqual(shown.OrderBy(i => i)), after);
    }

    [Fact]
    public void AHeroUnlocksOnlyOnceTheCheckpointPassesTheThreshold()
    {
        string dir = NewProfile();
        EditProfile(dir, p => p["levelCheckpoint"] = 8);
        // The second add is refused with the checkpoint toast, so two heroes are saved.
        string screen = Run(Start + $"click {Group}AddPlayerBtn\nwait 0.2\nclick {Group}AddPlayerBtn\nwait 0.2\nscreen", dir)[0];
        Assert.Contains($"{Group}CharacterSelectItem1(Clone)/Character", screen);
        Assert.DoesNotContain("CharacterSelectItem2", screen);
        Assert.Contains("ToastStr \"必须通关第8世界\"", screen);
        Assert.Equal(2, Order(dir).Length);
    }

    [Fact]
    public void AttributePointsArePreviewedThenSaved()
    {
        string dir = NewProfile();
        // Pending points: Constitution +1, half of the 4 left puts 2 into Power, and Lucky +1 then
        // -1 nets 0, leaving 5 - 3 = 2. The screen is taken before confirming, so it shows the
        // preview.
        string screen = Run(Start + $"click {W}ConstitutionBtn\nclick {W}HalfPowerBtn\nclick {W}LuckyBtn\nclick {W}SubLuckyBtn\nscreen\n"
            + $"click {W}ConfirmPropertyBtn", dir)[0];
        // The preview shows HP 167 plus 18 for the one Constitution point, which becomes the saved
        // 185.
        Assert.Contains(W + "HP \"167<color=#00ff00>+18</color>\"", screen);
        Assert.Contains(W + "ConstitutionChangeText \"1\"", screen);
        Assert.Contains(W + "PowerChangeText \"2\"", screen);
        Assert.Contains(W + "LuckyChangeText \"0\"", screen);
        Assert.Contains(W + "RemainingProperty \"2\"", screen);
        Assert.Contains(W + "ConfirmPropertyBtn [button]", screen);

        string after = Run(Start + "screen", dir)[0];
        // After the restart the confirmed values are base plus spent points: Constitution 1+1 and
        // Power 1+2. With no pending change the confirm button is hidden.
        Assert.Contains(W + "Constitution \"2\"", after);
        Assert.Contains(W + "Power \"3\"", after);
        Assert.Contains(W + "RemainingProperty \"2\"", after);
        Assert.Contains(W + "HP \"185\"", after);
        Assert.DoesNotContain("ConfirmPropertyBtn", after);
    }

    [Fact]
    public void PointButtonsNeverOverspendNorGoBelowZero()
    {
        // Fresh data folder: the halves spend 3, 1 and 1 of the 5 points. After that,
        // ConstitutionBtn and HalfPowerBtn find nothing left, and SubPowerBtn cannot take Power's
        // change below 0.
        string screen = Run(Start + $"click {W}HalfConstitutionBtn\nclick {W}HalfConstitutionBtn\nclick {W}HalfConstitutionBtn\n"
            + $"click {W}ConstitutionBtn\nclick {W}HalfPowerBtn\nclick {W}SubPowerBtn\nscreen")[0];
        Assert.Contains(W + "ConstitutionChangeText \"5\"", screen);
        Assert.Contains(W + "PowerChangeText \"0\"", screen);
        Assert.Contains(W + "RemainingProperty \"0\"", screen);
    }

    [Fact]
    public void PropertyResetUsesTheFreeTicketThenTheRewardedAd()
    {
        string dir = NewProfile();
        // The first reset uses the free ticket straight away. The second, with the ticket spent,
        // opens the ad panel and resets only after the ad is shown and the 1 s wait ends.
        string[] s = Run(Start + $"click {W}HalfPowerBtn\nclick {W}ConfirmPropertyBtn\nclick {W}ResetProperty\nscreen\n"
            + $"click {W}HalfPowerBtn\nclick {W}ConfirmPropertyBtn\nclick {W}ResetProperty\nscreen\nclick {W}ResetADPanel/ShowAdBtn\nwait 1\nscreen", dir);
        Assert.Contains("ToastStr \"属性重置券生效，已重置属性\"", s[0]);
        Assert.Contains(W + "Power \"1\"", s[0]);
        Assert.Contains(W + "RemainingProperty \"5\"", s[0]);
        Assert.Contains(W + "ResetADPanel/ShowAdBtn [button]", s[1]);
        Assert.Contains(W + "Power \"4\"", s[1]);
        Assert.DoesNotContain("ResetADPanel", s[2]);
        Assert.Contains(W + "Power \"1\"", s[2]);
        // The first hero's saved Str is back to 1, and the free-reset count in PlayerPrefs is 0.
        Assert.Equal(1, (int)Profile(dir)["controlList"][0]["Str"]);
        Assert.Equal(0, (int)JObject.Parse(System.IO.File.ReadAllText(System.IO.Path.Combine(dir, "playerprefs.json")))[CharacterWindow.FREE_PROPERTY_RESET_KEY]);
    }

    [Fact]
    public void SkillResetWithoutATicketWaitsForTheAd()
    {
        string learn = $"click {Fireball}SkillBtn\nclick {Details}UpgradeBtn\nclick {Details}CloseBtn\n";
        // Three rounds on the Fireball skill: the free ticket resets at once, closing the ad panel
        // keeps the learned level and spent point, and watching the ad resets it again.
        string[] s = Run(Start + learn + $"click {W}ResetSkill\nscreen\n" + learn + $"click {W}ResetSkill\nclick {W}ResetADPanel/CloseResetADPanelBtn\nscreen\n"
            + $"click {W}ResetSkill\nclick {W}ResetADPanel/ShowAdBtn\nwait 1\nscreen");
        Assert.Contains("ToastStr \"技能重置券生效，已重置技能\"", s[0]);
        Assert.Contains(W + "RemainingSkill \"1\"", s[0]);
        Assert.DoesNotContain(Fireball + "LevelContainer/Level", s[0]);
        Assert.DoesNotContain("ResetADPanel", s[1]);
        Assert.Contains(W + "RemainingSkill \"0\"", s[1]);
        Assert.Contains(Fireball + "LevelContainer/Level \"Lv1\"", s[1]);
        Assert.Contains(W + "RemainingSkill \"1\"", s[2]);
        Assert.DoesNotContain(Fireball + "LevelContainer/Level", s[2]);
    }

    [Fact]
    public void SkillIsLearnedAndItsCastRateSaved()
    {
        string dir = NewProfile();
        // Learning spends the only skill point, so the second UpgradeBtn after typing 0.8 is
        // refused with the shortage toast while the typed rate still shows.
        string[] s = Run(Start + $"click {Fireball}SkillBtn\nscreen\nclick {Details}UpgradeBtn\ntype {Details}castProb 0.8\nclick {Details}UpgradeBtn\nwait 0.2\nscreen\n"
            + $"click {Details}CloseBtn", dir);
        Assert.Contains(Details + "SkillLevel \"<color=#ff0000>未习得</color>\"", s[0]);
        Assert.Contains(Details + "UpgradeCost \"学习\"", s[0]);
        Assert.Contains(Details + "SkillLevel \"<color=#00ff00>Lv:1</color>\"", s[1]);
        Assert.Contains(Details + "SkillRate \"0.8\"", s[1]);
        Assert.Contains(W + "RemainingSkill \"0\"", s[1]);
        Assert.Contains("ToastStr \"技能点不足\"", s[1]);

        string after = Run(Start + "screen", dir)[0];
        Assert.Contains(Fireball + "LevelContainer/Level \"Lv1\"", after);
        Assert.Contains(Fireball + "property [slider 0.8]", after);
    }

    [Theory]
    [InlineData(11, "<color=#00ff00>Lv:10</color>", true)]
    [InlineData(12, "<color=#00ff00>Lv:11</color>", false)]
    public void UpgradingPastLevelTenCostsTwoPoints(int heroLevel, string shownLevel, bool refused)
    {
        string dir = NewProfile();
        EditProfile(dir, p =>
        {
            // Seeds the hero level and a single skill at level 10. Only the hero level differs
            // between the cases, and it decides whether the 2-point step past level 10 is
            // affordable.
            p["controlList"][0]["level"] = heroLevel;
            p["controlList"][0]["placementSkillInfoList"] = JArray.Parse("[{\"id\":16,\"name\":null,\"level\":10,\"castProb\":0.5}]");
        });
        string[] s = Run(Start + $"click {Fireball}SkillBtn\nscreen\nclick {Details}UpgradeBtn\nwait 0.2\nscreen", dir);
        Assert.Contains(Details + "UpgradeSkilCost \"升级需要2技能点\"", s[0]);
        Assert.Contains(Details + "SkillLevel \"" + shownLevel + "\"", s[1]);
        // At hero level 11 the upgrade is refused and the skill stays at Lv10; at 12 it succeeds
        // to Lv11 with no shortage toast.
        Assert.Equal(refused, s[1].Contains("技能点不足"));
    }

    [Fact]
    public void EveryHelperButtonOpensItsScreensHelpPage()
    {
        string help = Dialog + "HelperDialog/";
        // Opens each screen's help button in turn and closes the dialog with closeBtn, or with
        // Escape after the battle one, so each `screen` shows one page.
        string[] s = Run(Start + $"click {W}characterHelperBtn\nscreen\nclick {help}closeBtn\nclick Canvas/BattleUI/battleHelperBtn\nscreen\nkey Escape\n"
            + $"click Canvas/BottomMenuUI/MapTge\nclick {Window}MapPageWindow/mapHelper\nscreen\nclick {help}closeBtn\n"
            + $"click Canvas/BottomMenuUI/PackageTge\nclick {Window}PackagePageWindow/packageHelperBtn\nscreen\nclick {help}closeBtn\n"
            + $"click Canvas/BottomMenuUI/BuileEquipmentTge\nclick {Window}BuildEquipmentWindow/buildEquipHelperBtn\nscreen\nclick {help}closeBtn\nscreen");
        string[] pages = { "Character", "Battle", "Map", "Package", "BuildEquip" };
        for (int i = 0; i < pages.Length; i++)
        {
            Assert.Contains(help + pages[i] + " \"", s[i]);
            // Exactly one of the five page names must appear in each screen, so a page left over
            // from the previous dialog fails the test.
            Assert.Single(pages, p => s[i].Contains(help + p + " "));
        }
        Assert.DoesNotContain("HelperDialog", s[5]);
    }
}
