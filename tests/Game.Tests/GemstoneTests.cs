/*
 * Exercises the bag's gem features by seeding a profile whose first hero wears a wooden sword and
 * then scripting the package window. The features are setting gems into the weapon's gem column,
 * unlocking column slots through the ad button, and merging gems. Setup writes the weapon, the
 * column's lock flags and gems, the bag gems and the gem piece count straight into the saved
 * profile. After each run the tests read the saved profile and prefs back, and some run again on
 * the same folder to check the result after a restart.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class GemstoneTests : GameTest
{
    public GemstoneTests(GameServerProcess server) : base(server) { }

    const string Package = Window + "PackagePageWindow/";
    const string Inset = Package + "GemstoneInsetPanel/";
    const string OpenInset = Start + "click Canvas/BottomMenuUI/PackageTge\nclick " + Package + "Slots/weaponEquipment/GoodBtn\n"
        + "click " + Package + "EquipmentPanel/WearEquipment/WearEquipmentInfoPanel/EquipmentColumnGemstoneBtn\n";
    const string OpenComposite = Start + "click Canvas/BottomMenuUI/PackageTge\nclick " + Package + "loopListView/GoodsItemList_0/G0/GoodBtn\n"
        + "click " + Package + "GemstoneInfoPanel/GemstoneCompositeBtn\n";
    const string CompBtn = "click " + Dialog + "GemstoneCompositeDialog/LoopListView/GemstoneCompItem_0/SelectGemstonBtn\n";

    /// <summary>
    /// CompositeLevel starts at the quality's own number, the tier the merge tests count up from.
    /// Id 1 gets the ruby name, and any other id gets the other name.
    /// </summary>
    internal static GemstoneInfo Gem(int id, EquipmentLevelEnum level, int count = 0) =>
        new GemstoneInfo { id = id, gemstoneName = id == 1 ? "红宝石" : "棕宝石", level = level, count = count, CompositeLevel = (int)level };

    /// <summary>
    /// JsonUtility output is parsed back, so seeded objects carry their fields as the game
    /// serializes them.
    /// </summary>
    static JToken Json(object o) => JToken.Parse(JsonUtility.ToJson(o));

    /// <summary>A profile whose hero wears a wooden sword; the weapon column's locks and gems and the bag's gems are given.</summary>
    string Setup(bool[] locks, GemstoneInfo[] column, GemstoneInfo[] bag, long pieces = 10)
    {
        string data = NewProfile();
        EditProfile(data, p =>
        {
            var hero = p["controlList"][0];
            hero["weaponEquipmentInfo"] = Json(new EquipmentInfo
            {
                equipmentType = EquipmentType.Sword, equipName = "木剑", Id = 1, Version = 1, refineLevel = 1, maxLevel = 1,
                propertyList = new List<EquipProperty> { new EquipProperty { rareLevel = (EquipPropertyRareLevelEnum)1, panelPropertyEnum = (PanelPropertyEnum)4, propertyValue = 3 } },
            });
            // Null locks keep the fresh profile's lock flags. Gems replace the column's existing
            // entries by index, so the column must already hold as many slots as are given.
            if (locks != null) hero["WeaponEquipmentColumn"]["lockGemstone"] = JArray.FromObject(locks);
            for (int i = 0; column != null && i < column.Length; i++) hero["WeaponEquipmentColumn"]["gemstones"][i] = Json(column[i]);
            p["packageGemstoneList"] = new JArray(System.Array.ConvertAll(bag, g => Json(g)));
            // Gem pieces default to 10; the merge tests set them to probe the cost.
            p["gemstonePiece"] = pieces;
        });
        return data;
    }

    [Fact]
    public void InsetGemReplacesTheSlotsGemCompletesTheSetAndTheSetBuffAppliesInBattle()
    {
        // All locks are open; the column holds two white rubies and an id 6 gem, and the bag holds
        // one green ruby.
        string data = Setup(new[] { false, false, false },
            new[] { Gem(1, EquipmentLevelEnum.White), Gem(1, EquipmentLevelEnum.White), Gem(6, EquipmentLevelEnum.White) },
            new[] { Gem(1, EquipmentLevelEnum.Green, 1) });
        // F2 is the third slot. Picking the green ruby there swaps out the id 6 gem, which goes
        // back to the bag with count 1, and leaves the column with three rubies.
        string[] screens = Run(OpenInset + "screen\nclick " + Inset + "F2/ClickBtn\n"
            + "click " + Package + "SelectGemstonePanel/LoopListView/GemstoneItem_0/SelectGemstonBtn\nscreen", data);
        Assert.Contains(Inset + "P2 \"护甲+2%\"", screens[0]);
        Assert.Contains(Inset + "P3 \"无\"", screens[0]);
        Assert.Contains("ToastStr \"红宝石宝石镶嵌成功\"", screens[1]);
        Assert.Contains(Inset + "P2 \"生命+4%\"", screens[1]);
        Assert.Contains(Inset + "P3 \"攻击有概率触发连击\"", screens[1]);

        var profile = Profile(data);
        var gems = profile["controlList"][0]["WeaponEquipmentColumn"]["gemstones"];
        Assert.Equal(new[] { 1, 1, 1 }, new[] { (int)gems[0]["id"], (int)gems[1]["id"], (int)gems[2]["id"] });
        Assert.Equal(2, (int)gems[2]["level"]);
        var bag = (JArray)profile["packageGemstoneList"];
        Assert.Single(bag);
        Assert.Equal(6, (int)bag[0]["id"]);
        Assert.Equal(1, (int)bag[0]["count"]);

        // A fresh run on the same folder checks the three-ruby set's buff on the hero in battle.
        string battle = Run(Start + "click Battle/PlayerSpawner/playerSpawnContainer/Hero0(Clone)\nscreen", data)[0];
        Assert.Contains("BuffDescribe \"攻击有概率触发连击\"", battle);
    }

    [Fact]
    public void InsetRefusesTheSameGemAsTheSlotHolds()
    {
        // Only slot 0 is open, and it already holds a white ruby, the same gem the bag offers. So
        // the choice is refused, the selection panel stays open and the bag count stays 1.
        string data = Setup(new[] { false, true, true }, new[] { Gem(1, EquipmentLevelEnum.White) }, new[] { Gem(1, EquipmentLevelEnum.White, 1) });
        string screen = Run(OpenInset + "click " + Inset + "F0/ClickBtn\n"
            + "click " + Package + "SelectGemstonePanel/LoopListView/GemstoneItem_0/SelectGemstonBtn\nscreen", data)[0];
        Assert.Contains("ToastStr \"选择的宝石与已镶嵌的相同\"", screen);
        Assert.Contains(Package + "SelectGemstonePanel/ColseBtn", screen);
        Assert.Equal(1, (int)Profile(data)["packageGemstoneList"][0]["count"]);
    }

    [Fact]
    public void UnlockingSlotsWatchesOneAdEachAndTheSlotStaysOpenAfterARestart()
    {
        string data = Setup(null, null, new GemstoneInfo[0]);
        // With default locks, F0 needs level 2 and F2 level 10. Clicking a locked slot opens the
        // unlock panel, and UnlockBtn opens that slot; this is done for F0 and then F1.
        string[] screens = Run(OpenInset + "screen\nclick " + Inset + "F0/ClickBtn\nscreen\nclick " + Inset + "UnlockGemstonePanel/UnlockBtn\nscreen\n"
            + "click " + Inset + "F1/ClickBtn\nclick " + Inset + "UnlockGemstonePanel/UnlockBtn\nscreen", data);
        Assert.Contains(Inset + "F0/LockText \"2级\\n解锁\"", screens[0]);
        Assert.Contains(Inset + "UnlockGemstonePanel/UnlockBtn [button]", screens[1]);
        Assert.DoesNotContain("F0/LockText", screens[2]);
        Assert.DoesNotContain("UnlockGemstonePanel", screens[2]);
        Assert.DoesNotContain("F1/LockText", screens[3]);
        Assert.Contains(Inset + "F2/LockText \"10级\\n解锁\"", screens[3]);
        // One ad per unlock, also after the panel has refreshed its slots.
        var prefs = JObject.Parse(File.ReadAllText(Path.Combine(data, "playerprefs.json")));
        Assert.Equal(2, (int)prefs["DAILY_MISSION_SEE_AD_KEY"]);

        // A restart still shows F0 open and F2 locked, so the unlocks were saved.
        string restarted = Run(OpenInset + "screen", data)[0];
        Assert.DoesNotContain("F0/LockText", restarted);
        Assert.Contains(Inset + "F2/LockText", restarted);
    }

    [Fact]
    public void CompositeTurnsThreeGemsAndPiecesIntoOneOfTheNextQualityThenRefusesTooFewGems()
    {
        string data = Setup(null, null, new[] { Gem(1, EquipmentLevelEnum.White, 3) });
        // The same merge is clicked twice: the first turns the three white rubies into one tier 2
        // ruby, and the second finds 1 of 3 and is refused.
        string[] screens = Run(OpenComposite + "screen\n" + CompBtn + "screen\n" + CompBtn + "wait 0.2\nscreen", data);
        string row = Dialog + "GemstoneCompositeDialog/LoopListView/GemstoneCompItem_0/";
        Assert.Contains(row + "GemstoneName \"2阶红宝石\"", screens[0]);
        Assert.Contains(row + "GemstoneCountText \"3/3\"", screens[0]);
        Assert.Contains("ToastStr \"合成成功\"", screens[1]);
        Assert.Contains(row + "CurrentGemstoneName \"2阶红宝石\"", screens[1]);
        Assert.Contains(row + "GemstoneCountText \"1/3\"", screens[1]);
        Assert.Contains("ToastStr \"合成所需材料不足\"", screens[2]);

        var profile = Profile(data);
        // The merge cost one piece, 10 down to 9, and the three white rubies left the bag
        // entirely.
        Assert.Equal(9, (long)profile["gemstonePiece"]);
        var bag = (JArray)profile["packageGemstoneList"];
        Assert.Single(bag);
        Assert.Equal(2, (int)bag[0]["level"]);
        Assert.Equal(1, (int)bag[0]["count"]);
    }

    [Fact]
    public void CompositeRefusesTooFewPiecesAndKeepsQualityAtRed()
    {
        var red = Gem(1, EquipmentLevelEnum.Red, 3);
        // At Red, 14 pieces are one short of the 15 the merge takes, so the three gems stay. With
        // 15 it succeeds, keeps Red quality, raises CompositeLevel to 7 and uses all 15 pieces.
        string data = Setup(null, null, new[] { red }, pieces: 14);
        Assert.Contains("ToastStr \"宝石碎片不足\"", Run(OpenComposite + CompBtn + "screen", data)[0]);
        Assert.Equal(3, (int)Profile(data)["packageGemstoneList"][0]["count"]);

        EditProfile(data, p => p["gemstonePiece"] = 15);
        Assert.Contains("ToastStr \"合成成功\"", Run(OpenComposite + CompBtn + "screen", data)[0]);
        var gem = Profile(data)["packageGemstoneList"][0];
        Assert.Equal((int)EquipmentLevelEnum.Red, (int)gem["level"]);
        Assert.Equal(7, (int)gem["CompositeLevel"]);
        Assert.Equal(0, (long)Profile(data)["gemstonePiece"]);

        // A merge into tier 13 leaves the row on the capped gem, which merges no further.
        var capped = Gem(1, EquipmentLevelEnum.Red, 3);
        capped.CompositeLevel = 13;
        // red was already serialized by the first Setup, so raising its tier to 12 affects only
        // the new profile.
        red.CompositeLevel = 12;
        data = Setup(null, null, new[] { red, capped }, pieces: 100000);
        // The first click merges the three tier-12 gems into one tier 13 gem, which joins the
        // capped stack of 3 to make a single entry of 4. The second click merges nothing.
        Run(OpenComposite + CompBtn + CompBtn + "quit", data);
        var bag = (JArray)Profile(data)["packageGemstoneList"];
        Assert.Single(bag);
        Assert.Equal(4, (int)bag[0]["count"]);
    }
}
