// Forge window: clean, rebuild, forge and mosaic on an equipment from the bag.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test gives the bag one item, opens the forge window on it through Open and drives one
/// panel. It then checks the coin, diamond and piece counters on screen and the item as saved in
/// the profile.
/// </summary>
public class ForgeTests : GameTest
{
    public ForgeTests(GameServerProcess server) : base(server) { }

    const string W = Window + "BuildEquipmentWindow/";
    const string M = W + "MosaicEquipmentPanel/";
    // Opens the forge window and picks the first bag item.
    const string Open = Start + "click Canvas/BottomMenuUI/BuileEquipmentTge\nwait 0.2\nclick " + W + "loopListView/GoodsItemList_0/G0/GoodBtn\nwait 0.1\n";

    /// <summary>
    /// Builds a property with its current value and the min and max that a reroll stays within;
    /// rarity defaults to common.
    /// </summary>
    static EquipProperty Prop(PanelPropertyEnum kind, float value, float min, float max, EquipPropertyRareLevelEnum rare = EquipPropertyRareLevelEnum.common)
    {
        return new EquipProperty { panelPropertyEnum = kind, propertyValue = value, propertyMinValue = min, propertyMaxValue = max, rareLevel = rare };
    }

    /// <summary>A profile whose bag holds one item (as the game serializes EquipmentInfo, one empty gem slot) and one ruby.</summary>
    string BagProfile(int id, string name, EquipmentType type, long coin, params EquipProperty[] props)
    {
        // The single default GemstoneInfo is the item's one empty gem slot; the mosaic tests read
        // that empty slot back with id -1.
        var info = new EquipmentInfo { Id = id, equipName = name, equipmentType = type, maxLevel = 1, Version = 1,
            propertyList = props.ToList(), gemstoneInfoList = new List<GemstoneInfo> { new GemstoneInfo() } };
        var ruby = new GemstoneInfo { id = 1, gemstoneName = "红宝石", level = EquipmentLevelEnum.White, count = 1 };
        string dir = NewProfile();
        EditProfile(dir, p =>
        {
            // JsonUtility gives the field layout the game itself writes, and parsing it into a
            // JObject stores the item as nested JSON. Replacing both lists leaves exactly this
            // item and this ruby in the bag.
            p["packageEquipmentList"] = new JArray(JObject.Parse(JsonUtility.ToJson(info)));
            p["packageGemstoneList"] = new JArray(JObject.Parse(JsonUtility.ToJson(ruby)));
            // Only coin is set; diamonds and pieces keep the fresh profile's counts, which the
            // screens show as 100 and 10.
            p["coin"] = coin;
        });
        return dir;
    }

    // Wooden sword: score 3, so clean and rebuild cost 15 coin and 1 piece, forge 6 coin and 3 diamonds.
    string Sword(long coin = 1000) => BagProfile(1, "木剑", EquipmentType.Sword, coin, Prop(PanelPropertyEnum.Str, 3, 2, 5));

    /// <summary>
    /// First bag item as saved. It reads the file again on every call, so call it after a run to
    /// see that run's save.
    /// </summary>
    static JObject Item(string dir) => (JObject)Profile(dir)["packageEquipmentList"][0];

    static long DailyMission(string dir, string key)
    {
        long value = 0;
        // EditPrefs is used only to read: the lambda copies the counter out, and the prefs are
        // written back with their keys unchanged.
        EditPrefs(dir, p => value = (long)p[key]);
        return value;
    }

    [Fact]
    public void CleanRerollsThePropertyChargesAndKeepsItOnSave()
    {
        string dir = Sword();
        string[] s = Run(Open + "click " + W + "CleanBtn\nscreen\nclick " + W + "CleanEquipmentPanel/ClearBtn\nscreen\n"
            + "click " + W + "CleanEquipmentPanel/SaveBtn\nquit", dir);
        // Score 3 gives clean a cost of 15 coin and 1 piece. The CostDiamond label holds the piece
        // cost here, as the piece counter drops from 10 to 9.
        Assert.Contains(W + "CleanEquipmentPanel/CostCoin \"15\"", s[0]);
        Assert.Contains(W + "CleanEquipmentPanel/CostDiamond \"1\"", s[0]);
        Assert.Contains("ToastStr \"洗练成功\"", s[1]);
        Assert.Contains("CoinText \"985\"", s[1]);
        Assert.Contains("EquipmentPiecesText \"9\"", s[1]);
        Assert.Contains(W + "CleanEquipmentPanel/AfterEquipmentPanel/PropertyParent/EquipmentPropertyItem(Clone)/PropertyType \"力量</color>: \"", s[1]);

        // The saved value must differ from the starting 3 and stay inside the 2 to 5 range, and
        // the daily clean counter must read 1.
        var prop = Item(dir)["propertyList"][0];
        float value = (float)prop["propertyValue"];
        Assert.NotEqual(3f, value);
        Assert.InRange(value, 2f, 5f);
        Assert.Equal(1, DailyMission(dir, "DAILY_MISSION_CLEAN_EQUIP_KEY"));

        string after = Run(Open + "screen", dir)[0];
        Assert.Contains("CoinText \"985\"", after);
        // After a restart the info panel is expected to show the saved value as System.Math.Round
        // to 2 places formats it.
        Assert.Contains(W + "EquipmentInfoPanel/PropertyParent/EquipmentPropertyItem(Clone)/PropertyValue \"" + System.Math.Round(value, 2) + "</color>\"", after);
    }

    [Fact]
    public void CleanKeepsALockedPropertyAndDoublesTheCost()
    {
        // Battle axe: three properties (lock buttons show), score 15, so 75 coin and 4 pieces; one lock doubles both.
        string dir = BagProfile(7, "战斧", EquipmentType.Axe, 1000, Prop(PanelPropertyEnum.Str, 5, 5, 10, EquipPropertyRareLevelEnum.rare),
            Prop((PanelPropertyEnum)0, 3, 3, 6), Prop((PanelPropertyEnum)6, 6, 6, 12, EquipPropertyRareLevelEnum.rare));
        string panel = W + "CleanEquipmentPanel/";
        // Kinds 0 and 6 are given by number. With 1000 coin and 10 pieces, the locked clean costs
        // 150 and 8, leaving the 850 and 2 shown after saving.
        string[] s = Run(Open + "click " + W + "CleanBtn\nscreen\nclick " + panel + "OriginalEquipmentPanel/PropertyParent/EquipmentPropertyItem(Clone)/LockButton\nscreen\n"
            + "click " + panel + "ClearBtn\nclick " + panel + "SaveBtn\nscreen\nquit", dir);
        Assert.Contains(panel + "CostCoin \"75\"", s[0]);
        Assert.Contains(panel + "CostDiamond \"4\"", s[0]);
        Assert.Contains("LockBtnText \"已锁定\"", s[1]);
        Assert.Contains(panel + "CostCoin \"150\"", s[1]);
        Assert.Contains(panel + "CostDiamond \"8\"", s[1]);
        Assert.Contains("CoinText \"850\"", s[2]);
        Assert.Contains("EquipmentPiecesText \"2\"", s[2]);

        // Only the locked property keeps its value.
        float[] before = { 5, 3, 6 };
        // The saved values are compared with the starting ones by position, so the match count is
        // 1 only when two of the three values moved.
        var saved = Item(dir)["propertyList"].Select(p => (float)p["propertyValue"]).ToArray();
        Assert.Equal(1, saved.Where((v, i) => v == before[i]).Count());
    }

    [Fact]
    public void RebuildDrawsNewPropertyKindsAndKeepsThemOnSave()
    {
        string dir = Sword();
        // Rebuild costs the same 15 coin and 1 piece as clean for this score.
        string[] s = Run(Open + "click " + W + "ReBuildBtn\nclick " + W + "ReBuildEquipmentPanel/ReBuildBtn\nscreen\n"
            + "click " + W + "ReBuildEquipmentPanel/SaveBtn\nquit", dir);
        Assert.Contains("ToastStr \"重铸成功\"", s[0]);
        Assert.Contains("CoinText \"985\"", s[0]);
        Assert.Contains("EquipmentPiecesText \"9\"", s[0]);
        Assert.Contains(W + "ReBuildEquipmentPanel/AfterEquipmentPanel/PropertyParent/EquipmentPropertyItem(Clone)/PropertyValue", s[0]);

        // The new property comes from the sword's pool (Str 2-5, Agi 1-3, kind 6 2-4) at level 1.
        var prop = (JObject)Item(dir)["propertyList"][0];
        // The pool is keyed by the numeric panelPropertyEnum. A drawn kind outside it makes the
        // lookup throw and the test fail, and the tuple check compares both the min and the max.
        var pool = new Dictionary<int, (float, float)> { [4] = (2, 5), [1] = (1, 3), [6] = (2, 4) };
        var range = pool[(int)prop["panelPropertyEnum"]];
        Assert.Equal(range, ((float)prop["propertyMinValue"], (float)prop["propertyMaxValue"]));
        Assert.Equal(1, DailyMission(dir, "DAILY_MISSION_REBUILD_EQUIP_KEY"));

        string after = Run(Open + "screen", dir)[0];
        Assert.Contains("CoinText \"985\"", after);
        Assert.Contains(W + "EquipmentInfoPanel/PropertyParent/EquipmentPropertyItem(Clone)/PropertyValue \"" + System.Math.Round((float)prop["propertyValue"], 2) + "</color>\"", after);
    }

    [Fact]
    public void CleanAndRebuildOpenedOnAnotherItemShowNoRollAndSaveLeavesItUnchanged()
    {
        // Rolls on the first sword are cancelled, then both panels open on a second one and save unrolled.
        string dir = Sword();
        // A second sword with the same Id, value 4 and no gem slots; G1 in the list path selects
        // it.
        var second = new EquipmentInfo { Id = 1, equipName = "木剑", equipmentType = EquipmentType.Sword, maxLevel = 1, Version = 1,
            propertyList = new List<EquipProperty> { Prop(PanelPropertyEnum.Str, 4, 2, 5) }, gemstoneInfoList = new List<GemstoneInfo>() };
        EditProfile(dir, p => ((JArray)p["packageEquipmentList"]).Add(JObject.Parse(JsonUtility.ToJson(second))));
        string clean = W + "CleanEquipmentPanel/", rebuild = W + "ReBuildEquipmentPanel/";
        // The first sword's clean and rebuild rolls are each cancelled before the second item is
        // picked, so s[0] and s[1] show both panels with no result half.
        string[] s = Run(Open + "click " + W + "CleanBtn\nclick " + clean + "ClearBtn\nclick " + clean + "CancelBtn\n"
            + "click " + W + "ReBuildBtn\nclick " + rebuild + "ReBuildBtn\nclick " + rebuild + "CancelBtn\n"
            + "click " + W + "loopListView/GoodsItemList_0/G1/GoodBtn\nwait 0.1\nclick " + W + "CleanBtn\nscreen\nclick " + clean + "SaveBtn\n"
            + "click " + W + "ReBuildBtn\nscreen\nclick " + rebuild + "SaveBtn\nquit", dir);
        Assert.DoesNotContain("AfterEquipmentPanel", s[0]);
        Assert.DoesNotContain("AfterEquipmentPanel", s[1]);
        var items = (JArray)Profile(dir)["packageEquipmentList"];
        // The cancelled rolls left the first item at 3. Saving unrolled panels left the second at
        // value 4 of kind 4, the Str kind the rebuild pool also uses.
        Assert.Equal(3f, (float)items[0]["propertyList"][0]["propertyValue"]);
        var kept = (JObject)items[1]["propertyList"][0];
        Assert.Equal((4f, 4), ((float)kept["propertyValue"], (int)kept["panelPropertyEnum"]));
    }

    [Fact]
    public void ForgeSpendsCoinAndDiamondAndRaisesTheRefineLevel()
    {
        string dir = Sword();
        // Forge at refine level 0 costs 6 coin and 3 diamonds; saving raises refineLevel to 1 and
        // leaves the counters at 994 and 97.
        string[] s = Run(Open + "click " + W + "BuildBtn\nscreen\nclick " + W + "BuildEquipmentPanel/SaveBtn\nscreen\nquit", dir);
        Assert.Contains(W + "BuildEquipmentPanel/EquipmentPanel/Name \"木剑\"", s[0]);
        Assert.Contains(W + "BuildEquipmentPanel/CostCoin \"6\"", s[0]);
        Assert.Contains(W + "BuildEquipmentPanel/CostDiamond \"3\"", s[0]);
        Assert.Contains("ToastStr \"打造成功\"", s[1]);
        Assert.Contains("CoinText \"994\"", s[1]);
        Assert.Contains("DiamondText \"97\"", s[1]);
        Assert.Equal(1, (int)Item(dir)["refineLevel"]);

        // After a restart the next level costs twice as much.
        string after = Run(Open + "click " + W + "BuildBtn\nscreen", dir)[0];
        Assert.Contains(W + "BuildEquipmentPanel/CostCoin \"12\"", after);
        Assert.Contains(W + "BuildEquipmentPanel/CostDiamond \"6\"", after);
    }

    [Fact]
    public void MosaicSetsABagGemOnTheEquipmentAndRemoveGivesItBack()
    {
        string dir = Sword();
        // Slot 0 is picked and the ruby chosen from the bag list. MosaicBtn then spends 6 coin and
        // 3 diamonds, writes the ruby into the item's slot, empties the bag's gem list and closes
        // the panel.
        string[] s = Run(Open + "click " + W + "MosaicBtn\nscreen\nclick " + M + "Slot0/SelectGemstonBtn\n"
            + "click " + M + "loopListView/GemstoneBagItem_0/GemstonBtn\nscreen\nclick " + M + "MosaicBtn\nscreen\nquit", dir);
        Assert.Contains(M + "loopListView/GemstoneBagItem_0/GemstonBtn [button]", s[0]);
        Assert.Contains(M + "CostCoin \"6\"", s[0]);
        Assert.Contains(M + "CostDiamond \"3\"", s[0]);
        Assert.Contains(M + "Slot0/GemstoneName \"红宝石\"", s[1]);
        Assert.DoesNotContain("GemstoneBagItem_0", s[1]);
        Assert.Contains("CoinText \"994\"", s[2]);
        Assert.Contains("DiamondText \"97\"", s[2]);
        Assert.DoesNotContain("MosaicEquipmentPanel", s[2]);
        Assert.Equal("红宝石", (string)Item(dir)["gemstoneInfoList"][0]["gemstoneName"]);
        Assert.Empty(Profile(dir)["packageGemstoneList"]);

        // After a restart the gem is in its slot; removing needs a slot picked first.
        s = Run(Open + "click " + W + "MosaicBtn\nscreen\nclick " + M + "RmoveBtn\nscreen\nclick " + M + "Slot0/SelectGemstonBtn\n"
            + "click " + M + "RmoveBtn\nscreen\nquit", dir);
        // RmoveBtn with no slot picked only shows a toast. After slot 0 is picked, it clears the
        // slot back to id -1 and returns the ruby to the bag list.
        Assert.Contains(M + "Slot0/GemstoneName \"红宝石\"", s[0]);
        Assert.Contains("ToastStr \"需要先选择镶嵌槽\"", s[1]);
        Assert.DoesNotContain("Slot0/GemstoneName", s[2]);
        Assert.Contains(M + "loopListView/GemstoneBagItem_0/GemstonBtn [button]", s[2]);
        Assert.Equal(-1, (int)Item(dir)["gemstoneInfoList"][0]["id"]);
        Assert.Equal("红宝石", (string)Profile(dir)["packageGemstoneList"][0]["gemstoneName"]);
    }

    [Fact]
    public void CleanRebuildAndForgeRefuseWithTooLittleCoin()
    {
        // 5 coin is below both the 15 for clean or rebuild and the 6 for forge, so every paid step
        // fails.
        string dir = Sword(coin: 5);
        // Toasts are spaced 0.1 s apart, hence the waits.
        string[] s = Run(Open + "click " + W + "CleanBtn\nclick " + W + "CleanEquipmentPanel/ClearBtn\nwait 0.2\nscreen\nclick " + W + "CleanEquipmentPanel/CancelBtn\n"
            + "click " + W + "ReBuildBtn\nclick " + W + "ReBuildEquipmentPanel/ReBuildBtn\nwait 0.2\nscreen\nclick " + W + "ReBuildEquipmentPanel/CancelBtn\n"
            + "click " + W + "BuildBtn\nclick " + W + "BuildEquipmentPanel/SaveBtn\nwait 0.2\nscreen\nquit", dir);
        // Clean and rebuild share the coin-or-pieces toast, and forge has its own coin-or-diamond
        // toast; the counters stay at 5, 100 and 10.
        Assert.Contains("ToastStr \"金币或装备碎片不足\"", s[0]);
        Assert.DoesNotContain("AfterEquipmentPanel", s[0]);
        Assert.Contains("ToastStr \"金币或装备碎片不足\"", s[1]);
        Assert.DoesNotContain("重铸成功", s[1]);
        Assert.Contains("ToastStr \"钻石或金币不足\"", s[2]);
        Assert.Contains("CoinText \"5\"", s[2]);
        Assert.Contains("DiamondText \"100\"", s[2]);
        Assert.Contains("EquipmentPiecesText \"10\"", s[2]);

        // Nothing was saved: refine level 0, the property still 3, and the daily clean counter
        // still 0.
        var item = Item(dir);
        Assert.Equal(0, (int)item["refineLevel"]);
        Assert.Equal(3f, (float)item["propertyList"][0]["propertyValue"]);
        Assert.Equal(0, DailyMission(dir, "DAILY_MISSION_CLEAN_EQUIP_KEY"));

        // Mosaic costs 6 coin: it sets no gem and takes no diamonds.
        Run(Open + "click " + W + "MosaicBtn\nclick " + M + "Slot0/SelectGemstonBtn\nclick " + M + "loopListView/GemstoneBagItem_0/GemstonBtn\n"
            + "click " + M + "MosaicBtn\nquit", dir);
        // The slot keeps the default empty id -1, and the saved Diamond count stays 100.
        Assert.Equal(-1, (int)Item(dir)["gemstoneInfoList"][0]["id"]);
        Assert.Equal(100, (long)Profile(dir)["Diamond"]);
    }
}
