/*
 * Serializable player record holding inventory lists, the characters in controlList, currency
 * balances as ObscuredLong, stage checkpoints, and dates and counters for rewards, lottery, shop,
 * battle pass, missions and ads.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class UserInfo
{
    public string userId; 
    public bool NewVersionReward;
    public List<EquipmentInfo> packageEquipmentList;
    public List<GemstoneInfo> packageGemstoneList;
    /// <summary>
    /// Each entry carries its own placementControlIndex, which ChangePlayEquipmentIndex copies into
    /// PlayerWornIndex on that character's worn EquipmentInfo objects.
    /// </summary>
    public List<PlacementPlayerControlInfo> controlList;
    /// <summary>
    /// These balances use the same obscured value types as the character stats in
    /// PlacementPlayerControlInfo, unlike the plain int and long counters below.
    /// </summary>
    public ObscuredLong coin;
    public ObscuredLong Diamond;
    public ObscuredLong equipmentPiece;
    public ObscuredLong gemstonePiece;
    public int levelCheckpoint;
    public int waveCheckPoint;
    public long firstEnterGameDate;
    public string VersionVode;
    public long lastExitGameDate;
    public OnlineRewardEnum alreadyGetOnlineReward;
    public long alreadyOnlineRewardDate;
    public long lastAdDate;
    public int todayLookAdCount;
    public int ShopBuyCount;
    public long ShopBuyRefeshTime;
    public int nextOnlineRewardSeconds;

    public RewardData currentOnlineReward;

    public long alreadySigninRewardDate;
    public List<int> alreadySigninRewardList;


    public long lastLotteryRefreshDate;
    /// <summary>
    /// The lottery and shop each pair a RewardData list with an int list, and each has its own
    /// refresh dates and daily refresh count.
    /// </summary>
    public List<RewardData> lotteryData;
    public List<int> alreadyLotteryData;

    public long lastShopRefreshDate;
    public List<RewardData> shopData;
    public List<int> alreadyBuyedData;

    public int freeBattlePassIndex;
    public int adBattlePassIndex;

    public long doubleRewardDate;

    public long lotteryRefreshBtnClickDate;
    public long shopRefreshBtnClickDate;

    public long lotteryRefreshCountDate;
    public int todayLotteryRefreshCount;
    public long shopRefreshCountDate;
    public int todayShopRefreshCount;

    public long dailyMissionRefreshDate;
    public List<int> alreadyGetDailyRewardList;

    public int TimeErrorCount;
    public int TimeErrorCountV2;

    public int SkipAdCount;
}
