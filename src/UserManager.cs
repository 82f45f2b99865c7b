/*
 * Owns the player's save as one UserInfo object, userInfoV3, which is built or loaded when the
 * singleton is constructed and stored as JSON under USER_SAVEKEY_V3 through ObscuredPrefs. Getters
 * read that object; setters write into it and then call Save, which invokes UserInfoChange and
 * rewrites the whole JSON. Dates are kept as millisecond timestamps through TimeUtils and rebuilt
 * into DateTime on read. OldUserInfoProcess and UserInfoV2ResetWorld read saves under the older
 * keys and grant skip-ad tickets once each, flagging the old save so the grant is not repeated.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;



public class UserManager : Singleton<UserManager>
{
    /// <summary>
    /// The plain key is read with PlayerPrefs and the V2 and V3 keys with ObscuredPrefs; Save
    /// writes only the V3 key.
    /// </summary>
    public const string USER_SAVEKEY = "USER_SAVEKEY";
    public const string USER_SAVEKEY_V2 = "USER_SAVEKEY_V2";
    public const string USER_SAVEKEY_V3 = "USER_SAVEKEY_V3";

    public const string BATTLE_GUIDE = "UserBattleGuide";
    public const string SKILL_GUIDE = "SkillGuide";
    public const string BATTLE_SKILL_GUIDE = "BattleSkillGuide";
    public const string SOUND_SET = "SoundSet";

    /// <summary>
    /// Invoked by Save just before each write.
    /// </summary>
    public Action UserInfoChange;


    public User User;

    /// <summary>
    /// The live save; userInfoV2 and userInfo stay null until a migration method loads the matching
    /// older save.
    /// </summary>
    private UserInfo userInfoV3;
    private UserInfo userInfoV2;
    private UserInfo userInfo;


    /// <summary>
    /// Loading runs here, so the first access to the singleton reads or creates the save, sets the
    /// guide flags and passes the user id to TapDBManager.
    /// </summary>
    public UserManager()
    {
        FillUserInfoData();
    }

    /// <summary>
    /// Held only in memory; it is not part of userInfoV3, so Save does not persist it.
    /// </summary>
    public long HeartTime { set; get; }


    private void FillUserInfoData()
    {
        userInfoV3 = new UserInfo();
        // No V3 save yet, so a first-run save is built. userInfoV3 must exist before the Set calls
        // below, because they write into it; each of them calls Save, so partial saves are written
        // before the final Save.
        if (!ObscuredPrefs.HasKey(USER_SAVEKEY_V3))
        {
            // The first-run save starts with one control entry holding an empty skill list.
            userInfoV3.controlList = new List<PlacementPlayerControlInfo>();
            PlacementPlayerControlInfo controlInfo = new PlacementPlayerControlInfo();
            controlInfo.placementSkillInfoList = new List<PanelPlacementSkillInfo>();
            userInfoV3.controlList.Add(controlInfo);

            List<EquipmentInfo> equipmentInfoList = new List<EquipmentInfo>();
            SetPackageEquipmentList(equipmentInfoList);

            List<GemstoneInfo> gemstoneInfoList = new List<GemstoneInfo>();
            SetPackageGemstoneList(gemstoneInfoList);

            userInfoV3.coin = 1000;
            userInfoV3.Diamond = 100;
            userInfoV3.equipmentPiece = 10;
            userInfoV3.gemstonePiece = 10;

            // Level 1 with wave -1 is the starting checkpoint; UserInfoV2ResetWorld resets to the
            // same pair.
            userInfoV3.levelCheckpoint = 1;
            userInfoV3.waveCheckPoint = -1;


            // SetFirstEnterGameDate is passed as the callback, so the first-entry date is written
            // and saved by that callback rather than here.
            TimerManager.Instance.GetCurrentHttpTime(SetFirstEnterGameDate);
            userInfoV3.VersionVode = Application.version;

            userInfoV3.alreadyGetOnlineReward = OnlineRewardEnum.None;

            // These timestamps are set one day back so they fall on an earlier day than the first
            // session.
            userInfoV3.alreadyOnlineRewardDate = TimeUtils.ConvertToTimeStamp(DateTime.Now.AddDays(-1));
            userInfoV3.lastAdDate = TimeUtils.ConvertToTimeStamp(DateTime.Now.AddDays(-1));
            userInfoV3.nextOnlineRewardSeconds = 0;


            userInfoV3.alreadySigninRewardDate = TimeUtils.ConvertToTimeStamp(DateTime.Now.AddDays(-1));
            userInfoV3.lastLotteryRefreshDate = TimeUtils.ConvertToTimeStamp(DateTime.Now.AddDays(-1));
            userInfoV3.lotteryData = new List<RewardData>();
            userInfoV3.alreadyLotteryData = new List<int>();

            userInfoV3.lastShopRefreshDate = TimeUtils.ConvertToTimeStamp(DateTime.Now.AddDays(-1));
            userInfoV3.shopData = new List<RewardData>();
            userInfoV3.alreadyBuyedData = new List<int>();

            userInfoV3.freeBattlePassIndex = -1;
            userInfoV3.adBattlePassIndex = -1;

            // Unlike the other dates, this one is set three hours ahead of now.
            userInfoV3.doubleRewardDate = TimeUtils.ConvertToTimeStamp(DateTime.Now.AddHours(3));

            userInfoV3.lotteryRefreshBtnClickDate = TimeUtils.ConvertToTimeStamp(DateTime.Now.AddDays(-1));
            userInfoV3.shopRefreshBtnClickDate = TimeUtils.ConvertToTimeStamp(DateTime.Now.AddDays(-1));
            userInfoV3.lotteryRefreshCountDate = TimeUtils.ConvertToTimeStamp(DateTime.Now.AddDays(-1));
            userInfoV3.shopRefreshCountDate = TimeUtils.ConvertToTimeStamp(DateTime.Now.AddDays(-1));
            // The refresh counters start at -1, not 0.
            userInfoV3.todayLotteryRefreshCount = -1;
            userInfoV3.todayShopRefreshCount = -1;
            Save();
        }
        else
        {
            // An existing save is parsed from JSON and replaces the fresh object made above.
            userInfoV3 = JsonUtility.FromJson<UserInfo>(ObscuredPrefs.GetString(USER_SAVEKEY_V3, string.Empty));
        }
        // Gives an id to a save that lacks one; the new GUID stays in memory until the next Save
        // writes it.
        if (string.IsNullOrEmpty(userInfoV3.userId))
        {
            userInfoV3.userId = Guid.NewGuid().ToString();
        }
        InitUserGuide();
        TapDBManager.Instance.SetUser(userInfoV3.userId);
    }

    /// <summary>
    /// Migrates a save from the plain PlayerPrefs key. Returns a congratulation message when a
    /// grant is made, otherwise an empty string.
    /// </summary>
    public string OldUserInfoProcess()
    {
        var tip = "";
        if (PlayerPrefs.HasKey(USER_SAVEKEY))
        {
            userInfo = JsonUtility.FromJson<UserInfo>(PlayerPrefs.GetString(USER_SAVEKEY, string.Empty));
        }

        // NewVersionReward marks an old save as already migrated, so the grant runs at most once
        // per old save.
        if (userInfo != null && !userInfo.NewVersionReward)
        {

            // This base grant replaces the current count rather than adding to it: above level 100
            // gives 50, above 30 gives 30, and otherwise 10.
            if (userInfo.levelCheckpoint > 100)
            {
                SetSkipAdCount(50);
            }
            else if (userInfo.levelCheckpoint > 30)
            {
                SetSkipAdCount(30);
            }
            else
            {
                SetSkipAdCount(10);
            }

            // Adds one ticket per five watched ads, using integer division: level 40 with 23 ads
            // gives 30 + 4 = 34. The 200 cap in SetSkipAdCount still applies.
            var count = AdvertisementManager.Instance.GetLookADCount();
            var skipAdCount = userInfoV3.SkipAdCount;
            skipAdCount += count / 5;
            SetSkipAdCount(skipAdCount);
            // The old save is written back with the flag set, so a later call skips it; the
            // message reports the final V3 ticket count.
            userInfo.NewVersionReward = true;
            Save();
            PlayerPrefs.SetString(USER_SAVEKEY, JsonUtility.ToJson(userInfo));
            tip = $"恭喜你获得重生，在旧世界里，你通关了{userInfo.levelCheckpoint}个世界，得到{userInfoV3.SkipAdCount}免广告券，现在开始你的新征程吧";
        }
        return tip;
    }

    /// <summary>
    /// Migrates a V2 save: the V2 data becomes the live save, a level-based bonus is added to its
    /// ticket count, and level progress restarts.
    /// </summary>
    public string UserInfoV2ResetWorld()
    {
        var tip = "";
        if (ObscuredPrefs.HasKey(USER_SAVEKEY_V2))
        {
            userInfoV2 = JsonUtility.FromJson<UserInfo>(ObscuredPrefs.GetString(USER_SAVEKEY_V2, string.Empty));
            if (!userInfoV2.NewVersionReward)
            {
                // This assigns a reference, so userInfoV3 and userInfoV2 are the same object from
                // here on. GetSkipAdCount therefore reads the V2 save's count, and the flag set
                // below also lands in the live save.
                userInfoV3 = userInfoV2;
                var originSkipCount = GetSkipAdCount();
                var currentCount = 0;
                // Bonus: above level 100 gives 30, above 50 gives 15, otherwise 5. For example,
                // level 60 with 12 tickets ends at 27.
                if (userInfoV2.levelCheckpoint > 100)
                {
                    currentCount = 30;
                }
                else if (userInfoV2.levelCheckpoint > 50)
                {
                    currentCount = 15;
                }
                else
                {
                    currentCount += 5;
                }

                originSkipCount += currentCount;
                SetSkipAdCount(originSkipCount);
                tip =
                    $"恭喜你在上次世界中，通关了{userInfoV2.levelCheckpoint}个关卡，得到{currentCount}免广告券，现在开始你的新征程吧";

                //Reset
                userInfoV3.levelCheckpoint = 1;
                userInfoV3.waveCheckPoint = -1;
                userInfoV2.NewVersionReward = true;
                // The V2 key is rewritten with the flag set so this grant is not repeated. The
                // level and wave reset came after SetSkipAdCount's Save, so the V3 key gets them
                // only at a later Save.
                ObscuredPrefs.SetString(USER_SAVEKEY_V2, JsonUtility.ToJson(userInfoV2));
            }
        }

        return tip;
    }

    #region UserGuide
    /// <summary>
    /// Sets each guide flag to "true" only when its key is missing, so a flag already stored keeps
    /// whatever value it has.
    /// </summary>
    private void InitUserGuide()
    {
        if (!PlayerPrefs.HasKey(BATTLE_GUIDE))
        {
            PlayerPrefs.SetString(BATTLE_GUIDE, "true");
        }
        if (!PlayerPrefs.HasKey(SKILL_GUIDE))
        {
            PlayerPrefs.SetString(SKILL_GUIDE, "true");
        }
        if (!PlayerPrefs.HasKey(BATTLE_SKILL_GUIDE))
        {
            PlayerPrefs.SetString(BATTLE_SKILL_GUIDE, "true");
        }
    }

    #endregion

    #region UserInfo

    public int GetSkipAdCount()
    {
        return userInfoV3.SkipAdCount;
    }

    /// <summary>
    /// Caps the count at 200, so 250 becomes 200; there is no lower bound, so negative values are
    /// stored as given.
    /// </summary>
    public void SetSkipAdCount(int count)
    {
        count = count > 200 ? 200 : count;
        userInfoV3.SkipAdCount = count;
        Save();
    }

    /// <summary>
    /// Listeners run first and see the updated in-memory data, then the whole save is serialized
    /// and written; a listener that throws stops the write.
    /// </summary>
    public void Save()
    {
        UserInfoChange?.Invoke();
        ObscuredPrefs.SetString(USER_SAVEKEY_V3, JsonUtility.ToJson(userInfoV3));
    }

    /// <summary>
    /// Stores the caller's list itself, so later changes to that list are part of the live save and
    /// are written at the next Save.
    /// </summary>
    public void SetPackageEquipmentList(List<EquipmentInfo> equipmentInfos)
    {
        userInfoV3.packageEquipmentList = equipmentInfos;
        Save();
    }

    public List<EquipmentInfo> GetPackageEquipmentList()
    {
        return userInfoV3.packageEquipmentList;
    }

    public void SetPackageGemstoneList(List<GemstoneInfo> gemstoneInfos)
    {
        userInfoV3.packageGemstoneList = gemstoneInfos;
        Save();
    }

    public List<GemstoneInfo> GetPackageGemstoneList()
    {
        return userInfoV3.packageGemstoneList;
    }

    /// <summary>
    /// Passing autoSave false lets a caller apply several changes and persist them with one later
    /// Save; the diamond and coin setters work the same way.
    /// </summary>
    public void SetPlacementPlayerControlInfo(List<PlacementPlayerControlInfo> placementPlayerControlInfos, bool autoSave = true)
    {
        userInfoV3.controlList = placementPlayerControlInfos;
        if (autoSave)
        {
            Save();
        }
    }

    public List<PlacementPlayerControlInfo> GetPlacementPlayerControlInfo()
    {
        return userInfoV3.controlList;
    }



    public void SetUserDiamond(long diamond, bool autoSave = true)
    {
        userInfoV3.Diamond = diamond;
        if (autoSave)
        {
            Save();
        }
    }

    public long GetUserDiamond()
    {
        return userInfoV3.Diamond;
    }

    public void SetUserCoin(long coin, bool autoSave = true)
    {
        userInfoV3.coin = coin;
        if (autoSave)
        {
            Save();
        }
    }

    public long GetUserCoin()
    {
        return userInfoV3.coin;
    }


    /// <summary>
    /// Only raises the stored level: with 12 stored, passing 9 leaves 12, though Save still runs.
    /// </summary>
    public void SetUserLevelCheckPoint(int levelCheckPoint)
    {
        if (userInfoV3.levelCheckpoint < levelCheckPoint)
        {
            userInfoV3.levelCheckpoint = levelCheckPoint;
        }

        Save();
    }

    public int GetUserLevelCheckPoint()
    {
        return userInfoV3.levelCheckpoint;
    }

    public void SetEquipmentPiece(long piece)
    {
        userInfoV3.equipmentPiece = piece;
        Save();
    }

    public long GetEquipmentPiece()
    {
        return userInfoV3.equipmentPiece;
    }

    public void SetGemstonePiece(long piece)
    {
        userInfoV3.gemstonePiece = piece;
        Save();
    }

    public long GetGemstonePiece()
    {
        return userInfoV3.gemstonePiece;
    }


    public void SetUserWaveCheckPoint(int waveCheckPoint)
    {
        userInfoV3.waveCheckPoint = waveCheckPoint;
        Save();
    }

    public int GetUserWaveCheckPoint()
    {
        return userInfoV3.waveCheckPoint;
    }

    #region Signin

    public void SetAlreadySigninRewardDate(DateTime date)
    {
        userInfoV3.alreadySigninRewardDate = TimeUtils.ConvertToTimeStamp(date);
        Save();
    }

    public DateTime GetAlreadySigninRewardDate()
    {
        return TimeUtils.ConvertToDateTime(userInfoV3.alreadySigninRewardDate);
    }

    public void SetAlreadySinginRewardIndex(List<int> list)
    {
        userInfoV3.alreadySigninRewardList = list;
        Save();
    }

    /// <summary>
    /// Clears the sign-in list when the last sign-in fell on an earlier day and the list holds at
    /// least as many entries as RewardManager's sign-in rewards. It then returns the stored list,
    /// which may be null.
    /// </summary>
    public List<int> GetAlreadySinginRewardIndex()
    {
        var lastSigninTime = GetAlreadySigninRewardDate();
        // The span from midnight of the last sign-in day to now has Days equal to 0 within that
        // same day and 1 or more on any later day.
        if ((DateTime.Now - new DateTime(lastSigninTime.Year, lastSigninTime.Month, lastSigninTime.Day)).Days != 0)
        {
            // If RewardManager returns null, ?.Count yields null and the comparison is false, so
            // nothing is cleared.
            if (userInfoV3.alreadySigninRewardList != null && userInfoV3.alreadySigninRewardList.Count >= SingletonMono<RewardManager>.Instance.GetSigninRewardDataList()?.Count)
            {
                userInfoV3.alreadySigninRewardList.Clear();
                Save();
            }
        }
        return userInfoV3.alreadySigninRewardList;
    }
    #endregion

    #region OnlineReward

    public DateTime GetFirstEnterGameDate()
    {
        return TimeUtils.ConvertToDateTime(userInfoV3.firstEnterGameDate);
    }

    /// <summary>
    /// Takes a timestamp already in milliseconds, as handed over by the TimerManager callback on
    /// first run.
    /// </summary>
    public void SetFirstEnterGameDate(long date)
    {
        userInfoV3.firstEnterGameDate = date;
        Save();
    }







    /// <summary>
    /// Also records the running app version together with the exit time.
    /// </summary>
    public void SetLastExitGameDate(DateTime date)
    {
        userInfoV3.lastExitGameDate = TimeUtils.ConvertToTimeStamp(date);
        userInfoV3.VersionVode = Application.version;
        Save();
    }

    public DateTime GetLastExitGameDate()
    {
        return TimeUtils.ConvertToDateTime(userInfoV3.lastExitGameDate);
    }

    public void SetAlreadyGetOnlineReward(OnlineRewardEnum onlineRewardEnum)
    {
        userInfoV3.alreadyGetOnlineReward = onlineRewardEnum;
        Save();
    }

    public OnlineRewardEnum GetAlreadyGetOnlineReward()
    {
        return userInfoV3.alreadyGetOnlineReward;
    }

    public void SetAlreadOnlineRewardDate(DateTime date)
    {
        userInfoV3.alreadyOnlineRewardDate = TimeUtils.ConvertToTimeStamp(date);
        Save();
    }

    public RewardData GetCurrentOnlineRewardData()
    {
        return userInfoV3.currentOnlineReward;
    }

    public void SetCurrentOnlineRewardData(RewardData rewardData)
    {
        userInfoV3.currentOnlineReward = rewardData;
        Save();
    }

    public DateTime GetAlreadyOnlineRewardDate()
    {
        return TimeUtils.ConvertToDateTime(userInfoV3.alreadyOnlineRewardDate);
    }

    public void SetNextOnlineRewardSeconds(int seconds)
    {
        userInfoV3.nextOnlineRewardSeconds = seconds;
        Save();
    }

    public DateTime GetLastAdDate()
    {
        return TimeUtils.ConvertToDateTime(userInfoV3.lastAdDate);
    }

    public void SetLastAdDate(DateTime dateTime)
    {
        userInfoV3.lastAdDate = TimeUtils.ConvertToTimeStamp(dateTime);
        Save();
    }
    public DateTime GetShopBuyRefeshTime()
    {
        return TimeUtils.ConvertToDateTime(userInfoV3.ShopBuyRefeshTime);
    }

    public void SetShopBuyRefeshTime(DateTime dateTime)
    {
        userInfoV3.ShopBuyRefeshTime = TimeUtils.ConvertToTimeStamp(dateTime);
        Save();
    }
    public void SetShopBuyCount(int count)
    {
        userInfoV3.ShopBuyCount = count;
        Save();
    }
    public int GetShopBuyCount()
    {
        return userInfoV3.ShopBuyCount;
    }
    public int GetTodayAdCount()
    {
        return userInfoV3.todayLookAdCount;
    }

    public void SetTodayAdCount(int count)
    {
        userInfoV3.todayLookAdCount = count;
        Save();
    }

    public int GetNextOnlineRewardSeconds()
    {
        return userInfoV3.nextOnlineRewardSeconds;
    }
    #endregion

    #region LotterData
    public void SetLotteryData(List<RewardData> lotteryData)
    {
        userInfoV3.lotteryData = lotteryData;
        Save();
    }
    public List<RewardData> GetLotteryData()
    {
        return userInfoV3.lotteryData;
    }

    public void SetAlreadyLotteryIndex(List<int> indexList)
    {
        userInfoV3.alreadyLotteryData = indexList;
        Save();
    }

    public List<int> GetAlreadyLotteryIndex()
    {
        return userInfoV3.alreadyLotteryData;
    }

    public void SetLastLotteryRefreshDate(DateTime date)
    {
        userInfoV3.lastLotteryRefreshDate = TimeUtils.ConvertToTimeStamp(date);
        Save();
    }

    public DateTime GetLastLotteryRefreshDate()
    {
        return TimeUtils.ConvertToDateTime(userInfoV3.lastLotteryRefreshDate);
    }

    public void SetShopData(List<RewardData> shopData)
    {
        userInfoV3.shopData = shopData;
        Save();
    }

    public List<RewardData> GetShopData()
    {
        return userInfoV3.shopData;
    }

    public void SetAlreadyBuyedData(List<int> indexList)
    {
        userInfoV3.alreadyBuyedData = indexList;
        Save();
    }

    public List<int> GetAlreadyBuyedData()
    {
        return userInfoV3.alreadyBuyedData;
    }

    public void SetLastShopRefreshDate(DateTime date)
    {
        userInfoV3.lastShopRefreshDate = TimeUtils.ConvertToTimeStamp(date);
        Save();
    }

    public DateTime GetLastShopRefreshDate()
    {
        return TimeUtils.ConvertToDateTime(userInfoV3.lastShopRefreshDate);
    }

    #endregion

    #region 战斗挑战
    public void SetFreeBattlePassIndex(int index)
    {
        userInfoV3.freeBattlePassIndex = index;
        Save();
    }

    public int GetFreeBattlePassIndex()
    {
        return userInfoV3.freeBattlePassIndex;
    }

    public void SetADBattlePassIndex(int index)
    {
        userInfoV3.adBattlePassIndex = index;
        Save();
    }

    public int GetADBattlePassIndex()
    {
        return userInfoV3.adBattlePassIndex;
    }

    public void SetDoubleRewardDate(DateTime date)
    {
        userInfoV3.doubleRewardDate = TimeUtils.ConvertToTimeStamp(date);
        Save();
    }

    public DateTime GetDoubleRewardDate()
    {
        return TimeUtils.ConvertToDateTime(userInfoV3.doubleRewardDate);
    }
    #endregion

    #region 广告

    public void SetLotteryRefreshBtnClickDate(DateTime date)
    {
        userInfoV3.lotteryRefreshBtnClickDate = TimeUtils.ConvertToTimeStamp(date);
        Save();
    }

    public DateTime GetLotteryRefreshBtnClickDate()
    {
        return TimeUtils.ConvertToDateTime(userInfoV3.lotteryRefreshBtnClickDate);
    }

    public void SetShopRefreshBtnClickDate(DateTime date)
    {
        userInfoV3.shopRefreshBtnClickDate = TimeUtils.ConvertToTimeStamp(date);
        Save();
    }

    public DateTime GetShopRefreshBtnClickDate()
    {
        return TimeUtils.ConvertToDateTime(userInfoV3.shopRefreshBtnClickDate);
    }

    public void SetLotteryRefreshCountDate(DateTime date)
    {
        userInfoV3.lotteryRefreshCountDate = TimeUtils.ConvertToTimeStamp(date);
        Save();
    }

    public DateTime GetLotteryRefreshCountDate()
    {
        return TimeUtils.ConvertToDateTime(userInfoV3.lotteryRefreshCountDate);
    }

    public void SetTodayLotteryRefreshCount(int count)
    {
        userInfoV3.todayLotteryRefreshCount = count;
        Save();
    }

    /// <summary>
    /// Adds one to TimeErrorCountV2 on each call; GetTimeErrorCount reads it back.
    /// </summary>
    public void SetTimeErrorCount()
    {
        userInfoV3.TimeErrorCountV2++;
        Save();
    }

    public int GetTodayLotteryRefreshCount()
    {
        return userInfoV3.todayLotteryRefreshCount;
    }

    public void SetShopRefreshCountDate(DateTime date)
    {
        userInfoV3.shopRefreshCountDate = TimeUtils.ConvertToTimeStamp(date);
        Save();
    }

    public DateTime GetShopRefreshCountDate()
    {
        return TimeUtils.ConvertToDateTime(userInfoV3.shopRefreshCountDate);
    }

    public void SetTodayShopRefreshCount(int count)
    {
        userInfoV3.todayShopRefreshCount = count;
        Save();
    }

    public int GetTodayShopRefreshCount()
    {
        return userInfoV3.todayShopRefreshCount;
    }

    public void SetDailyMissionRefreshDate(DateTime date)
    {
        userInfoV3.dailyMissionRefreshDate = TimeUtils.ConvertToTimeStamp(date);
        Save();
    }

    public DateTime GetDailyMissionRefreshDate()
    {
        return TimeUtils.ConvertToDateTime(userInfoV3.dailyMissionRefreshDate);
    }

    public void SetDailyMissionAlreadyReward(List<int> indexList)
    {
        userInfoV3.alreadyGetDailyRewardList = indexList;
        Save();
    }

    public List<int> GetDailyMissionAlreadyReward()
    {
        return userInfoV3.alreadyGetDailyRewardList;
    }

    
    #endregion

    #region Backup

    public int GetTimeErrorCount()
    {
        return userInfoV3.TimeErrorCountV2;
    }

    /// <summary>
    /// Returns the whole live save as JSON, the same form SetGameInfo reads back.
    /// </summary>
    public string GetGameInfo()
    {
        return JsonUtility.ToJson(userInfoV3);
    }

    /// <summary>
    /// Restores a save from gameInfo.gameData. When parsing yields an object, it replaces the live
    /// save and is written at once; a null result leaves the current save as it was.
    /// </summary>
    public void SetGameInfo(GameInfo gameInfo)
    {
        UserInfo userInfo = JsonUtility.FromJson<UserInfo>(gameInfo.gameData);

        if (userInfo != null)
        {
            Debug.LogError("SetGameInfo " + userInfo.controlList[0].ShoesEquipmentColumn.gemstones.Count);
            userInfoV3 = userInfo;
            Save();
        }
    }


    #endregion


    #endregion
}
