/*
 * Drives the shop, lottery, battle pass and double-reward dialogs through scripted game runs
 * against profiles edited to known contents, then checks the rendered screens together with the
 * saved profile and prefs. ShopProfile and LotteryProfile seed six identical entries stamped with
 * the current time, which keeps names, prices and slot indexes predictable. Most tests run the
 * game more than once on one data dir, so what an earlier run saved is what a later run and the
 * profile reads see.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

public class ShopTests : GameTest
{
    public ShopTests(GameServerProcess server) : base(server) { }

    /// <summary>
    /// Path prefixes for windows and dialogs; scripts append child names to them.
    /// </summary>
    const string Shop = Window + "ShopWindow/";
    /// <summary>
    /// Opens the shop tab from the battle screen; the short wait lets the window fill before the
    /// next command.
    /// </summary>
    const string OpenShop = Start + "click Canvas/BottomMenuUI/ShopTge\nwait 0.1\n";
    const string Buy = Dialog + "BuyShopItemDialog/";
    const string Lottery = Dialog + "LotteryRewardDialog/";
    const string OpenLottery = Start + "click Canvas/TopMenuUI/LotteryBtn\nwait 0.1\n";
    const string Pass = Dialog + "BattlePassDialog/";
    const string OpenPass = Start + "click Canvas/BattleUI/battlePassBtn\nwait 0.1\n";
    const string Double = Dialog + "DoubleRewardDialog/";

    /// <summary>
    /// Current local time in the timestamp form the profile's date fields use; the double-reward
    /// test shows it counts milliseconds, since 30 minutes is added as 30 * 60 * 1000.
    /// </summary>
    static long Now => TimeUtils.ConvertToTimeStamp(DateTime.Now);

    /// <summary>A profile whose shop holds six copies of one priced item, rerolled just now.</summary>
    string ShopProfile(string name, int rewardEnum, long coinCost, long diamondCost, bool isFree = false)
    {
        string data = NewProfile();
        EditProfile(data, p =>
        {
            // Each item is level 3 with the given reward kind and coin and diamond price; isFree
            // marks an item claimed by watching an ad instead of paying.
            var item = new JObject { ["Name"] = name, ["rewardEnum"] = rewardEnum, ["equipmentLevel"] = 3, ["isFree"] = isFree,
                ["cost"] = new JObject { ["coinCost"] = coinCost, ["diamondCost"] = diamondCost } };
            // Six separate copies fill slots 0 to 5, which appear on screen as ShopItem0 to
            // ShopItem5.
            p["shopData"] = new JArray(Enumerable.Range(0, 6).Select(_ => item.DeepClone()));
            // Stamping the refresh date as now keeps the seeded goods in place when the shop
            // opens.
            p["lastShopRefreshDate"] = Now;
        });
        return data;
    }

    [Fact]
    public void ShopRefreshRerollsTheGoodsAndCountsTheDailyRefresh()
    {
        // Reward kind 3 priced at 500 coins is the equipment-piece item used across these tests.
        string data = ShopProfile("装备碎片", 3, 500, 0);
        var s = Run(OpenShop + "screen\nclick " + Shop + "refreshRewardBtn\nwait 0.1\nscreen", data);
        // A fresh profile has 20 refreshes today and the first is free; after it the count is 19
        // and the button switches to the ad label.
        Assert.Contains("refreshCountText \"剩余刷新次数:20\"", s[0]);
        Assert.Contains("freeRefresh \"免费刷新\"", s[0]);
        Assert.Contains("refreshCountText \"剩余刷新次数:19\"", s[1]);
        Assert.Contains("adRefresh \"广告刷新\"", s[1]);

        // The next refresh within two hours goes through the ad and still counts.
        s = Run(OpenShop + "click " + Shop + "refreshRewardBtn\nwait 0.5\nscreen", data);
        // The ad refresh lowers the saved count to 18 and the shop still holds six goods.
        Assert.Contains("refreshCountText \"剩余刷新次数:18\"", s[0]);
        Assert.Equal(18, (int)Profile(data)["todayShopRefreshCount"]);
        Assert.Equal(6, ((JArray)Profile(data)["shopData"]).Count);
    }

    [Fact]
    public void ShopRefreshIsRefusedWhenTodaysCountIsUsedUp()
    {
        string data = ShopProfile("装备碎片", 3, 500, 0);
        // Zero refreshes with today's date means the quota is already spent for today.
        EditProfile(data, p => { p["todayShopRefreshCount"] = 0; p["shopRefreshCountDate"] = Now; });
        var s = Run(OpenShop + "click " + Shop + "refreshRewardBtn\nwait 0.1\nscreen", data);
        Assert.Contains("今日已无刷新次数", s[0]);
        // The seeded item name is still shown, so the refused refresh left the goods unchanged.
        Assert.Contains("ItemName \"装备碎片\"", s[0]);
        Assert.Equal(0, (int)Profile(data)["todayShopRefreshCount"]);
    }

    [Fact]
    public void ShopBuyPaysThePriceGrantsTheItemAndMarksItBought()
    {
        string data = ShopProfile("装备碎片", 3, 500, 0);
        // Slot 2 is bought through the confirmation dialog; the first screen shows its price.
        var s = Run(OpenShop + "click " + Shop + "Items/ShopItem2/shopBtn\nwait 0.1\nscreen\nclick " + Buy + "buyBtn\nwait 0.1\nscreen", data);
        Assert.Contains("priceText \"金币:500\"", s[0]);
        Assert.Contains("ShopItem2/rewardMask \"已购买\"", s[1]);
        Assert.Contains("ShopItem2/shopBtn [button disabled]", s[1]);
        Assert.DoesNotContain("BuyShopItemDialog", s[1]);

        var profile = Profile(data);
        // 1000 starting coins minus the 500 price leaves 500.
        Assert.Equal(500, (long)profile["coin"]);
        // 10 starting pieces plus the 40 this item grants gives 50.
        Assert.Equal(10 + 40, (long)profile["equipmentPiece"]);
        // alreadyBuyedData holds bought slot indexes, here only slot 2, and a reopened shop still
        // disables that slot while slot 1 stays buyable.
        Assert.Equal(new[] { 2 }, profile["alreadyBuyedData"].ToObject<int[]>());
        s = Run(OpenShop + "screen", data);
        Assert.Contains("ShopItem2/shopBtn [button disabled]", s[0]);
        Assert.Contains("ShopItem1/shopBtn [button]", s[0]);
        // The purchase also counts toward the daily shop mission pref.
        EditPrefs(data, p => Assert.Equal(1, (int)p["DAILY_MISSION_BUY_SHOP_ITEM_KEY"]));
    }

    /// <summary>
    /// Each row prices the item in one currency above the 100 coins and 100 diamonds the test
    /// leaves, and expects the matching shortage toast.
    /// </summary>
    [Theory]
    [InlineData(500, 0, "金币不足")]
    [InlineData(0, 500, "钻石不足")]
    public void ShopBuyIsRefusedWithTooLittleCoinOrDiamond(long coinCost, long diamondCost, string toast)
    {
        string data = ShopProfile("随机装备", 5, coinCost, diamondCost);
        EditProfile(data, p => { p["coin"] = 100; p["Diamond"] = 100; });
        // The extra-claim button is pressed before buy; with too little currency neither grants
        // anything and the dialog's buy button stays on screen.
        var s = Run(OpenShop + "click " + Shop + "Items/ShopItem0/shopBtn\nwait 0.1\nclick " + Buy + "adExtraBtn\nclick " + Buy + "buyBtn\nwait 0.1\nscreen", data);
        Assert.Contains(toast, s[0]);
        Assert.Contains("BuyShopItemDialog/buyBtn [button]", s[0]);
        var profile = Profile(data);
        Assert.Equal(100, (long)profile["coin"]);
        Assert.Equal(100, (long)profile["Diamond"]);
        // No slot is marked bought and both balances are unchanged.
        Assert.Empty((JArray)profile["alreadyBuyedData"]);
    }

    [Fact]
    public void ShopAdItemIsPaidWithTheAdAndExtraClaimGrantsTwice()
    {
        // Reward kind 1 is diamonds; isFree turns the price into an ad view, so the dialog shows
        // the ad price text and no extra-claim button.
        string data = ShopProfile("钻石", 1, 0, 0, isFree: true);
        var s = Run(OpenShop + "click " + Shop + "Items/ShopItem0/shopBtn\nwait 0.1\nscreen\nclick " + Buy + "buyBtn\nwait 0.5\nscreen", data);
        Assert.Contains("priceText \"观看广告免费领取\"", s[0]);
        Assert.DoesNotContain("adExtraBtn", s[0]);
        Assert.Contains("ShopItem0/shopBtn [button disabled]", s[1]);
        // The ad claim adds 20 diamonds to the starting 100.
        Assert.Equal(100 + 20, (long)Profile(data)["Diamond"]);

        // A priced item's extra claim pays once and grants twice.
        data = ShopProfile("装备碎片", 3, 500, 0);
        // Pressing only the extra-claim button completes the purchase: coin drops once by 500
        // while pieces rise by 80, twice the 40 of a plain buy.
        Run(OpenShop + "click " + Shop + "Items/ShopItem0/shopBtn\nwait 0.1\nclick " + Buy + "adExtraBtn\nwait 0.5", data);
        Assert.Equal(500, (long)Profile(data)["coin"]);
        Assert.Equal(10 + 80, (long)Profile(data)["equipmentPiece"]);
    }

    /// <summary>A profile whose lottery pool holds six coin rewards, rerolled just now.</summary>
    string LotteryProfile()
    {
        string data = NewProfile();
        EditProfile(data, p =>
        {
            // Reward kind 2 is coins, so a draw can be detected by coin rising above the starting
            // 1000.
            var item = new JObject { ["Name"] = "金币", ["rewardEnum"] = 2, ["equipmentLevel"] = 2 };
            p["lotteryData"] = new JArray(Enumerable.Range(0, 6).Select(_ => item.DeepClone()));
            p["lastLotteryRefreshDate"] = Now;
        });
        return data;
    }

    [Fact]
    public void LotteryDrawSpendsTheFreeTicketThenTheAdAndIsSaved()
    {
        string data = LotteryProfile();
        // Two draws: the first uses the free ticket, the second has none left and goes through the
        // ad, which gets the longer wait.
        var s = Run(OpenLottery + "click " + Lottery + "lotteryBtn\nwait 0.1\nscreen\nclick " + Lottery + "lotteryBtn\nwait 0.5\nscreen", data);
        Assert.Contains("freeLotteryText \"免费抽奖券:0\"", s[0]);
        // Each drawn slot shows one drawn mark, so the mark count equals the number of draws.
        Assert.Single(Regex.Matches(s[0], "已抽取"));
        Assert.Equal(2, Regex.Matches(s[1], "已抽取").Count);

        var profile = Profile(data);
        Assert.Equal(2, ((JArray)profile["alreadyLotteryData"]).Count);
        // Only a rise in coin is checked, not its size.
        Assert.True((long)profile["coin"] > 1000);
        EditPrefs(data, p =>
        {
            // The free ticket pref is spent down to 0 and the daily lottery mission counts both
            // draws.
            Assert.Equal(0, (int)p["FREE_LOTTERY_KEY"]);
            Assert.Equal(2, (int)p["DAILY_MISSION_LOTTERY_KEY"]);
        });
        // Reopened: the same pool and marks; the free refresh rerolls it and clears the marks.
        s = Run(OpenLottery + "screen\nclick " + Lottery + "refreshRewardBtn\nwait 0.1\nscreen", data);
        Assert.Equal(2, Regex.Matches(s[0], "已抽取").Count);
        Assert.DoesNotContain("已抽取", s[1]);
        Assert.Contains("refreshCountText \"剩余刷新次数:19\"", s[1]);
        Assert.Empty((JArray)Profile(data)["alreadyLotteryData"]);
    }

    [Fact]
    public void LotteryRefusesAnEmptyPoolAndARefreshWithNoneLeft()
    {
        string data = LotteryProfile();
        EditProfile(data, p =>
        {
            // All six slots already drawn and no refreshes left today, so both the draw and the
            // refresh are refused.
            p["alreadyLotteryData"] = new JArray(0, 1, 2, 3, 4, 5);
            p["todayLotteryRefreshCount"] = 0;
            p["lotteryRefreshCountDate"] = Now;
        });
        var s = Run(OpenLottery + "click " + Lottery + "lotteryBtn\nwait 0.1\nclick " + Lottery + "refreshRewardBtn\nwait 0.1\nscreen", data);
        Assert.Contains("奖池已抽完", s[0]);
        Assert.Contains("今日已无刷新次数", s[0]);
        // The mission pref may be absent; reading it as a nullable int defaulting to 0 accepts
        // either absent or zero.
        EditPrefs(data, p => Assert.Equal(0, (int?)p["DAILY_MISSION_LOTTERY_KEY"] ?? 0));
        // The drawn list stays at six entries.
        Assert.Equal(6, ((JArray)Profile(data)["alreadyLotteryData"]).Count);
    }

    [Fact]
    public void BattlePassClaimsRewardsReachedAndRefusesTheNext()
    {
        string data = NewProfile();
        // Stage 3 start: 2 stages of 5 waves passed, so rewards at waves 5 and 10 are reached.
        EditProfile(data, p => { p["levelCheckpoint"] = 3; p["waveCheckPoint"] = -1; });
        string free = "click " + Pass + "freeRewardBtn\nwait 0.1\n";
        // Two free claims succeed for waves 5 and 10, the third is refused, then one ad claim
        // succeeds; containers are numbered one below their wave, so _4 is wave 5 and _9 is wave
        // 10.
        var s = Run(OpenPass + free + free + "screen\n" + free + "click " + Pass + "adRewardBtn\nwait 0.5\nscreen", data);
        Assert.Contains("BattlePassItemContainer_9/freeRewardItem/rewardMask \"已领取\"", s[0]);
        Assert.DoesNotContain("BattlePassItemContainer_14/freeRewardItem/rewardMask", s[0]);
        Assert.Contains("尚未达到领取条件", s[1]);
        Assert.Contains("BattlePassItemContainer_4/adRewardItem/rewardMask \"已领取\"", s[1]);

        var profile = Profile(data);
        // The saved indexes are the last claimed position in each track: 1 after two free claims,
        // 0 after one ad claim.
        Assert.Equal(1, (int)profile["freeBattlePassIndex"]);
        Assert.Equal(0, (int)profile["adBattlePassIndex"]);
        // Starting 100 diamonds plus the three claimed rewards of 10, 10 and 30.
        Assert.Equal(100 + 10 + 10 + 30, (long)profile["Diamond"]);
        s = Run(OpenPass + "screen", data);
        Assert.Contains("BattlePassItemContainer_9/freeRewardItem/rewardMask \"已领取\"", s[0]);
        // A reopened pass still shows the free wave-10 claim but no ad claim there, since only
        // wave 5's ad reward was taken.
        Assert.DoesNotContain("BattlePassItemContainer_9/adRewardItem/rewardMask", s[0]);
    }

    [Fact]
    public void DoubleRewardAdExtendsTheWindowAndIsRefusedWithNoAdsLeft()
    {
        string data = NewProfile();
        // The end time is read first so the ad's effect can be checked as an exact difference.
        long before = (long)Profile(data)["doubleRewardDate"];
        var s = Run(Start + "click Canvas/BattleUI/doubleRewardBtn\nwait 0.1\nclick " + Double + "adDoubleBtn\nwait 0.5\nscreen", data);
        Assert.Contains("双倍奖励时间增加30分钟", s[0]);
        // 30 minutes in milliseconds: 30 * 60 * 1000 = 1,800,000 added to the saved end time.
        Assert.Equal(before + 30 * 60 * 1000, (long)Profile(data)["doubleRewardDate"]);
        s = Run(Start + "screen", data);
        // The countdown shows three hours and twenty-odd minutes; the pattern leaves the last
        // minute digit and the seconds free because time passes between runs.
        Assert.Matches("restTimeText \"03:2\\d:\\d\\d\"", s[0]);

        // A zero quota dated today and no ad ticket leave no way to pay for the ad, so the end
        // time must not move.
        EditProfile(data, p => { p["todayLookAdCount"] = 0; p["lastAdDate"] = Now; });
        EditPrefs(data, p => p["SkipAd"] = 0);
        s = Run(Start + "click Canvas/BattleUI/doubleRewardBtn\nwait 0.1\nclick " + Double + "adDoubleBtn\nwait 0.5\nscreen", data);
        Assert.Contains("每日广告次数已用尽", s[0]);
        Assert.Equal(before + 30 * 60 * 1000, (long)Profile(data)["doubleRewardDate"]);
    }
}
