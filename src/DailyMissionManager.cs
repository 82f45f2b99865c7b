/*
 * Tracks nine daily mission counters in PlayerPrefs, one key per mission kind, and clears them
 * once per calendar day. Init compares the stored refresh date with the current time and calls
 * ResetDailyMission when the current time falls on a later day. That reset stores the new date,
 * empties the rewarded list held by UserManager and zeroes every counter. MarkDailyMission adds
 * one to a counter and raises OnDailyMissionMark. CheckProgress reads the same key back alongside
 * a fixed target to say whether that mission is complete. Display names come from a dictionary
 * built in the constructor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DailyMissionManager : Singleton<DailyMissionManager>
{
    /// <summary>
    /// Raised after every MarkDailyMission call, including one whose kind matches no case, so
    /// listeners can read fresh progress through CheckProgress.
    /// </summary>
    public Action OnDailyMissionMark;

    /// <summary>
    /// Maps each mission kind to its display name; GetDailyMissionName throws KeyNotFoundException
    /// for a kind not added in the constructor.
    /// </summary>
    private Dictionary<DailyMissionEnum, string> dailyMissionDic;

    #region 击败敌人
    /// <summary>
    /// PlayerPrefs key for this kind's counter. ResetDailyMission, MarkDailyMission and
    /// CheckProgress must all use the same key, or the stored progress is not found.
    /// </summary>
    private const string DAILY_MISSION_DEFEAT_ENEMY_KEY = "DAILY_MISSION_DEFEAT_ENEMY_KEY";
    /// <summary>
    /// Target count: CheckProgress reports the mission done once the stored counter reaches it, so
    /// with 100 a counter of 99 is not done and 100 is.
    /// </summary>
    private const int DEFAT_ENEMY_TOTAL_COUNT = 100;
    #endregion

    #region 精炼装备
    /// <summary>
    /// Each region below pairs a counter key with its target in the same way; changing a target
    /// affects only the completion check, not counts already stored.
    /// </summary>
    private const string DAILY_MISSION_REFINE_EQUIP_KEY = "DAILY_MISSION_REFINE_EQUIP_KEY";
    private const int REFINE_EQUIP_TOTAL_COUNT = 6;

    #endregion

    #region 分解装备
    private const string DAILY_MISSION_DECOMPOSE_EQUIP_KEY = "DAILY_MISSION_DECOMPOSE_EQUIP_KEY";
    private const int DECOMPOSE_EQUIP_TOTAL_COUNT = 10;

    #endregion

    #region 商店购买
    private const string DAILY_MISSION_BUY_SHOP_ITEM_KEY = "DAILY_MISSION_BUY_SHOP_ITEM_KEY";
    private const int BUY_SHOP_ITEM_TOTAL_COUNT = 3;

    #endregion

    #region 幸运抽奖
    private const string DAILY_MISSION_LOTTERY_KEY = "DAILY_MISSION_LOTTERY_KEY";
    private const int LOTTERY_TOTAL_COUNT = 4;

    #endregion

    #region 看广告
    private const string DAILY_MISSION_SEE_AD_KEY = "DAILY_MISSION_SEE_AD_KEY";
    private const int SEE_AD_TOTAL_COUNT = 3;

    #endregion

    #region 挑战副本
    private const string DAILY_MISSION_PASS_GAME_COPY_KEY = "DAILY_MISSION_PASS_GAME_COPY_KEY";
    private const int PASS_GAME_COPY_TOTAL_COUNT = 5;
    #endregion

    #region 重铸装备
    private const string DAILY_MISSION_REBUILD_EQUIP_KEY = "DAILY_MISSION_REBUILD_EQUIP_KEY";
    private const int REBUILD_EQUIP_TOTAL_COUNT = 3;
    #endregion

    #region 洗练装备
    private const string DAILY_MISSION_CLEAN_EQUIP_KEY = "DAILY_MISSION_CLEAN_EQUIP_KEY";
    private const int CLEAN_EQUIP_TOTAL_COUNT = 3;
    #endregion
    public DailyMissionManager()
    {
        // Built in a local and assigned at the end, so the field is set only after every name has
        // been added; Add throws if a kind is listed twice.
        Dictionary<DailyMissionEnum, string> dailyMissionDic = new Dictionary<DailyMissionEnum, string>();
        dailyMissionDic.Add(DailyMissionEnum.DefeatEnemy, "击败敌人");
        dailyMissionDic.Add(DailyMissionEnum.RefineEquip, "强化装备");
        dailyMissionDic.Add(DailyMissionEnum.DecomposeEquip, "分解装备");
        dailyMissionDic.Add(DailyMissionEnum.BuyShopItem, "购买物品");
        dailyMissionDic.Add(DailyMissionEnum.Lottery, "抽奖");
        dailyMissionDic.Add(DailyMissionEnum.AD, "观看广告");
        dailyMissionDic.Add(DailyMissionEnum.PassGameCopy, "挑战副本");
        dailyMissionDic.Add(DailyMissionEnum.RebuildEquip, "重铸装备");
        dailyMissionDic.Add(DailyMissionEnum.CleanEquip, "洗练装备");
        this.dailyMissionDic = dailyMissionDic;
    }

    public void Init()
    {
        DateTime refreshDate = UserManager.Instance.GetDailyMissionRefreshDate();
        DateTime currentDataTime = DateTime.Now;
        // Measured from midnight of the refresh day, so the difference counts calendar days rather
        // than hours since the exact refresh moment. Example: refreshed at 23:00 and now 08:00 the
        // next day gives 32 hours, Days 1, so counters reset; at 23:30 the same day Days is 0.
        TimeSpan timeSpan = currentDataTime - new DateTime(refreshDate.Year, refreshDate.Month, refreshDate.Day, 0, 0, 0);
        // Any nonzero whole-day difference resets, including a negative one when the clock reads
        // more than a day before the refresh day's midnight.
        if (timeSpan.Days != 0)
        {
            ResetDailyMission();
        }
    }

    public void MarkDailyMission(DailyMissionEnum dailyMissionEnum)
    {
        // Counters are read and rewritten without a cap, so they keep rising past their target; a
        // kind with no case stores nothing.
        int current = 0;
        switch (dailyMissionEnum)
        {
            case DailyMissionEnum.DefeatEnemy:
                current = PlayerPrefs.GetInt(DAILY_MISSION_DEFEAT_ENEMY_KEY, 0);
                PlayerPrefs.SetInt(DAILY_MISSION_DEFEAT_ENEMY_KEY, current + 1);
                break;
            case DailyMissionEnum.RefineEquip:
                current = PlayerPrefs.GetInt(DAILY_MISSION_REFINE_EQUIP_KEY, 0);
                PlayerPrefs.SetInt(DAILY_MISSION_REFINE_EQUIP_KEY, current + 1);
                break;
            case DailyMissionEnum.DecomposeEquip:
                current = PlayerPrefs.GetInt(DAILY_MISSION_DECOMPOSE_EQUIP_KEY, 0);
                PlayerPrefs.SetInt(DAILY_MISSION_DECOMPOSE_EQUIP_KEY, current + 1);
                break;
            case DailyMissionEnum.BuyShopItem:
                current = PlayerPrefs.GetInt(DAILY_MISSION_BUY_SHOP_ITEM_KEY, 0);
                PlayerPrefs.SetInt(DAILY_MISSION_BUY_SHOP_ITEM_KEY, current + 1);
                break;
            case DailyMissionEnum.Lottery:
                current = PlayerPrefs.GetInt(DAILY_MISSION_LOTTERY_KEY, 0);
                PlayerPrefs.SetInt(DAILY_MISSION_LOTTERY_KEY, current + 1);
                break;
            case DailyMissionEnum.AD:
                current = PlayerPrefs.GetInt(DAILY_MISSION_SEE_AD_KEY, 0);
                PlayerPrefs.SetInt(DAILY_MISSION_SEE_AD_KEY, current + 1);
                break;
            case DailyMissionEnum.PassGameCopy:
                current = PlayerPrefs.GetInt(DAILY_MISSION_PASS_GAME_COPY_KEY, 0);
                PlayerPrefs.SetInt(DAILY_MISSION_PASS_GAME_COPY_KEY, current + 1);
                break;
            case DailyMissionEnum.RebuildEquip:
                current = PlayerPrefs.GetInt(DAILY_MISSION_REBUILD_EQUIP_KEY, 0);
                PlayerPrefs.SetInt(DAILY_MISSION_REBUILD_EQUIP_KEY, current + 1);
                break;
            case DailyMissionEnum.CleanEquip:
                current = PlayerPrefs.GetInt(DAILY_MISSION_CLEAN_EQUIP_KEY, 0);
                PlayerPrefs.SetInt(DAILY_MISSION_CLEAN_EQUIP_KEY, current + 1);
                break;
        }
        OnDailyMissionMark?.Invoke();
    }

    private void ResetDailyMission()
    {
        // The new refresh date is stored first so a later Init on the same day sees Days 0 and
        // does not reset again. The counters are written as 0 rather than deleted, which
        // CheckProgress reads the same as a missing key.
        UserManager.Instance.SetDailyMissionRefreshDate(DateTime.Now);
        UserManager.Instance.SetDailyMissionAlreadyReward(new List<int>());
        PlayerPrefs.SetInt(DAILY_MISSION_DEFEAT_ENEMY_KEY, 0);
        PlayerPrefs.SetInt(DAILY_MISSION_REFINE_EQUIP_KEY, 0);
        PlayerPrefs.SetInt(DAILY_MISSION_DECOMPOSE_EQUIP_KEY, 0);
        PlayerPrefs.SetInt(DAILY_MISSION_BUY_SHOP_ITEM_KEY, 0);
        PlayerPrefs.SetInt(DAILY_MISSION_LOTTERY_KEY, 0);
        PlayerPrefs.SetInt(DAILY_MISSION_SEE_AD_KEY, 0);
        PlayerPrefs.SetInt(DAILY_MISSION_PASS_GAME_COPY_KEY, 0);
        PlayerPrefs.SetInt(DAILY_MISSION_REBUILD_EQUIP_KEY, 0);
        PlayerPrefs.SetInt(DAILY_MISSION_CLEAN_EQUIP_KEY, 0);
    }

    /// <summary>
    /// Returns the stored counter through current and the fixed target through total, plus whether
    /// the target is met. Example: RefineEquip with a stored 4 gives current 4, total 6 and false.
    /// For a kind with no case, current becomes 0 and total keeps whatever the caller passed in.
    /// </summary>
    public bool CheckProgress(DailyMissionEnum dailyMissionEnum, ref int current, ref int total)
    {
        int value = 0;
        switch (dailyMissionEnum)
        {
            case DailyMissionEnum.DefeatEnemy:
                value = PlayerPrefs.GetInt(DAILY_MISSION_DEFEAT_ENEMY_KEY, 0);
                total = DEFAT_ENEMY_TOTAL_COUNT;

                break;
            case DailyMissionEnum.RefineEquip:
                value = PlayerPrefs.GetInt(DAILY_MISSION_REFINE_EQUIP_KEY, 0);
                total = REFINE_EQUIP_TOTAL_COUNT;

                break;
            case DailyMissionEnum.DecomposeEquip:
                value = PlayerPrefs.GetInt(DAILY_MISSION_DECOMPOSE_EQUIP_KEY, 0);
                total = DECOMPOSE_EQUIP_TOTAL_COUNT;

                break;
            case DailyMissionEnum.BuyShopItem:
                value = PlayerPrefs.GetInt(DAILY_MISSION_BUY_SHOP_ITEM_KEY, 0);
                total = BUY_SHOP_ITEM_TOTAL_COUNT;

                break;
            case DailyMissionEnum.Lottery:
                value = PlayerPrefs.GetInt(DAILY_MISSION_LOTTERY_KEY, 0);
                total = LOTTERY_TOTAL_COUNT;

                break;
            case DailyMissionEnum.AD:
                value = PlayerPrefs.GetInt(DAILY_MISSION_SEE_AD_KEY, 0);
                total = SEE_AD_TOTAL_COUNT;

                break;
            case DailyMissionEnum.PassGameCopy:
                value = PlayerPrefs.GetInt(DAILY_MISSION_PASS_GAME_COPY_KEY, 0);
                total = PASS_GAME_COPY_TOTAL_COUNT;

                break;
            case DailyMissionEnum.RebuildEquip:
                value = PlayerPrefs.GetInt(DAILY_MISSION_REBUILD_EQUIP_KEY, 0);
                total = REBUILD_EQUIP_TOTAL_COUNT;
                break;
            case DailyMissionEnum.CleanEquip:
                value = PlayerPrefs.GetInt(DAILY_MISSION_CLEAN_EQUIP_KEY, 0);
                total = CLEAN_EQUIP_TOTAL_COUNT;
                break;
        }
        current = value;
        return current >= total;
    }

    public string GetDailyMissionName(DailyMissionEnum dailyMissionEnum)
    {
        return dailyMissionDic[dailyMissionEnum];
    }
}
