/*
 * Drives the bag page through wearing, taking off, refining, decomposing, decomposition rules,
 * sorting and the weapon explanation. Bag seeds a profile with four pieces and two gem stacks in a
 * known order, so row slots G0–G5 can be addressed by position. After each Run, BagNames, Hero and
 * Prefs read the saved profile and playerprefs.json back from the data folder. The assertions then
 * check that the screens and the stored state agree.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class PackageTests : GameTest
{
    public PackageTests(GameServerProcess server) : base(server) { }

    const string Pack = Window + "PackagePageWindow/";
    /// <summary>
    /// This is the first row of the bag list. Its slots G0–G3 are the pieces, followed by the gem
    /// stacks.
    /// </summary>
    const string Row = Pack + "loopListView/GoodsItemList_0/";
    const string Worn = Pack + "EquipmentPanel/WearEquipment/WearEquipmentInfoPanel/";
    const string Compared = Pack + "EquipmentPanel/ComparedEquipment/ComparedEquipmentPanel/";
    const string Open = Start + "click Canvas/BottomMenuUI/PackageTge\n";
    /// <summary>
    /// The bag lists 木剑 first, so this opens it and wears it from the comparison panel.
    /// </summary>
    const string WearSword = "click " + Row + "G0/GoodBtn\nclick " + Compared + "WearEquipment\n";
    const string Setting = Pack + "DecompositionSettingPanel/";

    /// <summary>
    /// Each piece has one common Str property, ranged 1–9. It is serialized with JsonUtility, so
    /// its field names match the host's own saves.
    /// </summary>
    static JObject Equip(int id, EquipmentType type, string name, float str) =>
        JObject.Parse(JsonUtility.ToJson(new EquipmentInfo
        {
            Id = id, equipmentType = type, equipName = name, maxLevel = 1,
            propertyList = new List<EquipProperty> { new EquipProperty { rareLevel = EquipPropertyRareLevelEnum.common, panelPropertyEnum = PanelPropertyEnum.Str, propertyValue = str, propertyMinValue = 1, propertyMaxValue = 9 } },
        }));

    /// <summary>
    /// CompositeLevel is set to the numeric value of the gem's level.
    /// </summary>
    static JObject Gem(int id, EquipmentLevelEnum level, int count) =>
        JObject.Parse(JsonUtility.ToJson(new GemstoneInfo { id = id, level = level, count = count, CompositeLevel = (int)level }));

    /// <summary>A fresh profile whose bag holds 木剑 (white weapon), 布帽 (white head), 战斧 (purple weapon),
    /// 皮甲 (green body), two white 红宝石 and one blue 蓝宝石, in that order.</summary>
    string Bag(long coin = 1000)
    {
        string data = NewProfile();
        EditProfile(data, p =>
        {
            p["coin"] = coin;
            p["packageEquipmentList"] = new JArray(Equip(1, EquipmentType.Sword, "木剑", 3), Equip(2, EquipmentType.Other, "布帽", 4),
                Equip(7, EquipmentType.Axe, "战斧", 8), Equip(4, EquipmentType.Other, "皮甲", 5));
            // Both gem stacks follow the four pieces in the list. This puts the white stack of two
            // at G4.
            p["packageGemstoneList"] = new JArray(Gem(1, EquipmentLevelEnum.White, 2), Gem(5, EquipmentLevelEnum.Blue, 1));
        });
        return data;
    }

    static string[] BagNames(string data) => Profile(data)["packageEquipmentList"].Select(e => (string)e["equipName"]).ToArray();
    static JToken Hero(string data) => Profile(data)["controlList"][0];
    /// <summary>
    /// The prefs file is read straight from the data folder, with no host running.
    /// </summary>
    static JObject Prefs(string data) => JObject.Parse(System.IO.File.ReadAllText(System.IO.Path.Combine(data, "playerprefs.json")));

    [Fact]
    public void BagPieceIsComparedWithTheWornOneAndWearingItSendsTheOldPieceBack()
    {
        string data = Bag();
        // Once the sword is worn, the bag holds 布帽, 战斧 and 皮甲, so G1 is the purple axe.
        string[] s = Run(Open + "screen\n" + WearSword + "click " + Row + "G1/GoodBtn\nscreen\nclick " + Compared + "WearEquipment\nscreen", data);
        Assert.Contains(Row + "G0/equipemtnType \"单手剑\"", s[0]);
        // This label shows the gem stack's count. The white stack holds 2.
        Assert.Contains(Row + "G4/refineLevel \"2\"", s[0]);
        Assert.Contains(Worn + "Name \"(旧)+0 木剑\"", s[1]);
        Assert.Contains(Compared + "Name \"(旧)战斧\"", s[1]);
        Assert.Contains(Compared + "QualityText \"勇者\"", s[1]);
        Assert.Contains(Pack + "Slots/weaponEquipment/equipemtnType \"单手斧\"", s[2]);
        // Wearing the axe changes the hero's shown profession.
        Assert.Contains(Pack + "PlayerProfession \"狂战士\"", s[2]);
        Assert.Equal("战斧", (string)Hero(data)["weaponEquipmentInfo"]["equipName"]);
        // The piece taken off is appended at the end of the bag.
        Assert.Equal(new[] { "布帽", "皮甲", "木剑" }, BagNames(data));
    }

    [Fact]
    public void TakeOffEmptiesTheSlotAndPutsThePieceBackInTheBag()
    {
        string data = Bag();
        string[] s = Run(Open + WearSword + "click " + Pack + "Slots/weaponEquipment/GoodBtn\nclick " + Worn + "TakeOffEquipment\nscreen", data);
        Assert.DoesNotContain("Slots/weaponEquipment/equipemtnType", s[0]);
        // The sword returns as the fourth piece, so it sits at G3.
        Assert.Contains(Row + "G3/equipemtnType \"单手剑\"", s[0]);
        Assert.Equal(JTokenType.Null, Hero(data)["weaponEquipmentInfo"].Type);
        Assert.Equal(new[] { "布帽", "战斧", "皮甲", "木剑" }, BagNames(data));
    }

    [Fact]
    public void RefineRaisesTheWornSlotForCoinAndPieces()
    {
        string data = Bag();
        string[] s = Run(Open + WearSword + "click " + Pack + "Slots/weaponEquipment/GoodBtn\nclick " + Worn + "RefineEquipmentColumnBtn\nscreen\n"
            + "click " + Pack + "EquipmentRefinePanel/RefineConfirmBtn\nwait 0.2\nscreen", data);
        // At +0, the cost is 15 coin and 3 pieces. After refining, 1000 − 15 = 985 coin and 10 − 3
        // = 7 pieces are left, and the next cost is 30.
        Assert.Contains(Pack + "EquipmentRefinePanel/RefineCostText \"15\"", s[0]);
        Assert.Contains(Pack + "EquipmentRefinePanel/RefineFragmentText \"3\"", s[0]);
        Assert.Contains("ToastStr \"强化成功\"", s[1]);
        Assert.Contains(Pack + "EquipmentRefinePanel/CurrentRefineLevelText \"+1\"", s[1]);
        Assert.Contains(Pack + "EquipmentRefinePanel/RefineCostText \"30\"", s[1]);
        Assert.Contains("Canvas/TopMenuUI/CoinText \"985\"", s[1]);
        Assert.Contains("Canvas/TopMenuUI/EquipmentPiecesText \"7\"", s[1]);
        // The refine count is stored on the weapon slot, not on the item.
        Assert.Equal(1, (int)Hero(data)["WeaponEquipmentColumn"]["strengthenCount"]);
        Assert.Equal(1, (int)Prefs(data)["DAILY_MISSION_REFINE_EQUIP_KEY"]);
    }

    [Fact]
    public void RefineIsRefusedWithTooLittleCoin()
    {
        // Ten coin is below the cost of 15. The screen check shows +0, and the saved checks show
        // coin, pieces and the refine count all unchanged.
        string data = Bag(coin: 10);
        string s = Run(Open + WearSword + "click " + Pack + "Slots/weaponEquipment/GoodBtn\nclick " + Worn + "RefineEquipmentColumnBtn\n"
            + "click " + Pack + "EquipmentRefinePanel/RefineConfirmBtn\nwait 0.2\nscreen", data)[0];
        Assert.Contains("ToastStr \"金币或碎片不足\"", s);
        Assert.Contains(Pack + "EquipmentRefinePanel/CurrentRefineLevelText \"+0\"", s);
        Assert.Equal(10, (long)Profile(data)["coin"]);
        Assert.Equal(10, (long)Profile(data)["equipmentPiece"]);
        Assert.Equal(0, (int)Hero(data)["WeaponEquipmentColumn"]["strengthenCount"]);
    }

    [Fact]
    public void DecomposingGivesPiecesByQuality()
    {
        string data = Bag();
        // G2 is the axe. Once it is gone, the bag is 木剑, 布帽, 皮甲 and then the gems, so G3 is the
        // white gem stack.
        string[] s = Run(Open + "click " + Row + "G2/GoodBtn\nclick " + Pack + "DecompositionEquipmentBtn\nscreen\nclick " + Pack + "DecompositionConfirmPanel/DecompoConfirmBtn\n"
            + "click " + Row + "G3/GoodBtn\nclick " + Pack + "DecompositionGemstoneBtn\nscreen\nclick " + Pack + "DecompositionConfirmPanel/DecompoConfirmBtn\nscreen", data);
        Assert.Contains(Pack + "DecompositionConfirmPanel/Coin/DecompoCoin \"16\"", s[0]);
        Assert.Contains(Pack + "DecompositionConfirmPanel/Diamond/DecompoDiamond \"1\"", s[1]);
        // Equipment pieces rise by the 16 shown, from 10 to 26. Gem pieces rise by the 1 shown,
        // and only one of the two white gems is used.
        Assert.Contains("EquipmentPiecesText \"26\"", s[2]);
        Assert.Contains("GemstonePiecesText \"11\"", s[2]);
        Assert.DoesNotContain("DecompositionConfirmPanel", s[2]);
        Assert.Equal(new[] { "木剑", "布帽", "皮甲" }, BagNames(data));
        Assert.Equal(1, (int)Profile(data)["packageGemstoneList"][0]["count"]);
        Assert.Equal(1, (int)Prefs(data)["DAILY_MISSION_DECOMPOSE_EQUIP_KEY"]);
    }

    [Fact]
    public void WornPieceIsNotOfferedForDecomposition()
    {
        string data = Bag();
        // Clicking decompose on the worn sword opens no confirm panel and gives no pieces.
        string s = Run(Open + WearSword + "click " + Pack + "Slots/weaponEquipment/GoodBtn\nclick " + Pack + "DecompositionEquipmentBtn\nscreen", data)[0];
        Assert.DoesNotContain("DecompositionConfirmPanel", s);
        Assert.Equal("木剑", (string)Hero(data)["weaponEquipmentInfo"]["equipName"]);
        Assert.Equal(10, (long)Profile(data)["equipmentPiece"]);
    }

    [Fact]
    public void SavedRulesDecomposeTheMatchingBagItems()
    {
        string data = Bag();
        // E0 and G0 are the white rules. Saving them at once decomposes 木剑 and 布帽, and the white
        // stack of two.
        string[] s = Run(Open + "click " + Pack + "DecomposeSetBtn\nclick " + Setting + "E0\nclick " + Setting + "G0\nscreen\nclick " + Setting + "SaveBtn\nscreen", data);
        Assert.Contains(Setting + "E0 [toggle on]", s[0]);
        Assert.Contains(Setting + "E1 [toggle off]", s[0]);
        Assert.DoesNotContain("DecompositionSettingPanel", s[1]);
        // Each total is 12 = 10 + 2, two for the two white pieces and two for the two white gems.
        Assert.Contains("EquipmentPiecesText \"12\"", s[1]);
        Assert.Contains("GemstonePiecesText \"12\"", s[1]);
        Assert.Equal(new[] { "战斧", "皮甲" }, BagNames(data));
        Assert.Equal(5, (int)Profile(data)["packageGemstoneList"].Single()["id"]);
        var prefs = Prefs(data);
        Assert.Equal(1, (int)prefs["EquipmentDecompose0"]);
        Assert.Equal(1, (int)prefs["GemstoneDecompose0"]);
        Assert.Equal(0, (int)prefs["EquipmentDecompose1"]);
    }

    [Fact]
    public void SavedRulesLoadBackAndDecomposeNewDrops()
    {
        string data = NewProfile();
        // Rules 0–5 are switched on for both kinds, and the wait of 150 lets battles roll many
        // drops.
        EditPrefs(data, p => { for (int i = 0; i <= 5; i++) { p["EquipmentDecompose" + i] = 1; p["GemstoneDecompose" + i] = 1; } });
        string s = Run(Start + "wait 150\nclick Canvas/BottomMenuUI/PackageTge\nclick " + Pack + "DecomposeSetBtn\nscreen", data)[0];
        Assert.Contains(Setting + "E5 [toggle on]", s);
        Assert.Contains(Setting + "G0 [toggle on]", s);
        Assert.DoesNotContain("loopListView/GoodsItemList", s);
        var profile = Profile(data);
        Assert.Empty(profile["packageEquipmentList"]);
        Assert.Empty(profile["packageGemstoneList"]);
        // Every drop was decomposed, so the two piece totals together exceed their starting 10 +
        // 10.
        Assert.True((long)profile["equipmentPiece"] + (long)profile["gemstonePiece"] > 20);
    }

    [Fact]
    public void BattleDropsWithoutAutoDecomposeDoNotCountTheDecomposeMission()
    {
        // Every wave rolls a drop; with no rule on, nothing is decomposed.
        string data = NewProfile();
        string s = Run(Start + "wait 15\nscreen", data)[0];
        // Moving past world 1, wave 1 shows that waves, and so drops, took place during the wait.
        Assert.DoesNotContain("第1世界/第1波", s);
        Assert.Equal(0, (int)Prefs(data)["DAILY_MISSION_DECOMPOSE_EQUIP_KEY"]);
    }

    [Fact]
    public void ArrangeSortsTheBagByQualityAndSavesTheOrder()
    {
        string data = Bag();
        string s = Run(Open + "click " + Pack + "ArrangeBtn\nscreen", data)[0];
        // Sorting puts the purple axe first and the green 皮甲 next. Gems sort with the blue stack
        // of one (G4) before the white stack of two (G5).
        Assert.Contains(Row + "G0/equipemtnType \"单手斧\"", s);
        Assert.Contains(Row + "G4/refineLevel \"1\"", s);
        Assert.Contains(Row + "G5/refineLevel \"2\"", s);
        Assert.Equal(new[] { "战斧", "皮甲", "布帽", "木剑" }, BagNames(data));
        Assert.Equal(5, (int)Profile(data)["packageGemstoneList"][0]["id"]);
    }

    [Fact]
    public void WeaponExplanationShowsTheCalculatorNumbersAndOnlyWeaponsOfferIt()
    {
        string data = Bag();
        const string D = Dialog + "EquipmentExplainDialog/";
        // G1 is the cap, with no explain button. G2 is the axe, whose dialog is opened and then
        // closed.
        string[] s = Run(Open + "click " + Row + "G1/GoodBtn\nscreen\nclick " + Row + "G2/GoodBtn\nclick " + Compared + "EquipmentExplainBtn\nscreen\n"
            + "click " + D + "closeBtn\nscreen", data);
        Assert.DoesNotContain("EquipmentExplainBtn", s[0]);
        Assert.Contains(D + "equipmentType \"你将转职为“狂战士”\"", s[1]);
        Assert.Contains(D + "strAgainstItem/leftNameText \"物理攻击\"", s[1]);
        Assert.Contains(D + "strAgainstItem/leftValueText \"0.7\"", s[1]);
        Assert.Contains(D + "AttackSpeedText \"1.1/s\"", s[1]);
        Assert.Contains(D + "CriticalText \"45%\"", s[1]);
        Assert.DoesNotContain("EquipmentExplainDialog", s[2]);
    }
}
