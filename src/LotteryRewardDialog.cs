/*
 * Keeps a lottery pool in UserManager as a list of RewardData and a list of the indexes already
 * drawn, and shows it on the lotteryItemList tiles. Entry loads the last reroll time, redraws the
 * tiles and wires the buttons. It also resets the daily refresh count to 20 when the stored count
 * date is another day. Each breathe updates the countdown to the two-hour timed reroll and starts
 * that reroll at zero. A draw grants a random undrawn entry, and a reroll builds a new pool with
 * one reward per tile and clears the drawn indexes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lottery pool: the rewards are rerolled every two hours, or on demand up to a daily count, as in
/// the shop. Each draw wins one reward not drawn yet, paid with a free ticket or an ad.
/// </summary>
public class LotteryRewardDialog : DialogBase
{
    const int REFRESH_COUNT_PER_DAY = 20;
    const int REFRESH_HOUR = 2;
    /// <summary>
    /// Free draw tickets are kept in PlayerPrefs. The default of 1 for a missing key gives a
    /// first-time player one free draw.
    /// </summary>
    const string FREE_LOTTERY_KEY = "FREE_LOTTERY_KEY";
    public SigninRewardItem[] lotteryItemList;
    public Text refreshCountText;
    public Text refreshTimeCountDown;
    public Text freeLotteryText;
    public Button lotteryBtn;
    public Button refreshRewardBtn;
    public Button closeBtn;
    public GameObject freeRefresh;
    public GameObject adRefresh;
    private DateTime lastRefreshDate;

    public override void OnDialogEnter(object data)
    {
        base.OnDialogEnter(data);
        lastRefreshDate = Singleton<UserManager>.Instance.GetLastLotteryRefreshDate();
        RefreshItemList();
        lotteryBtn.onClick.AddListener(LotteryClick);
        refreshRewardBtn.onClick.AddListener(AdRefreshClick);
        closeBtn.onClick.AddListener(HideDialog);
        var lotteryRefreshDate = Singleton<UserManager>.Instance.GetLotteryRefreshCountDate();
        // A later calendar day resets the daily refresh count.
        var day = (int)(DateTime.Now - new DateTime(lotteryRefreshDate.Year, lotteryRefreshDate.Month, lotteryRefreshDate.Day, 0, 0, 0)).TotalDays;
        // The day count is whole days since midnight of the stored date. Stored yesterday with now
        // at 08:00 gives 32 hours, which is 1 day. The stored date is then moved to now, so the
        // reset happens once per day.
        if (day != 0)
        {
            Singleton<UserManager>.Instance.SetLotteryRefreshCountDate(DateTime.Now);
            Singleton<UserManager>.Instance.SetTodayLotteryRefreshCount(REFRESH_COUNT_PER_DAY);
        }
        RefreshRefreshCountText();
    }

    public override void OnDialogExit()
    {
        lotteryBtn.onClick.RemoveListener(LotteryClick);
        refreshRewardBtn.onClick.RemoveListener(AdRefreshClick);
        closeBtn.onClick.RemoveListener(HideDialog);
        base.OnDialogExit();
    }

    public override void OnDialogBreathe()
    {
        base.OnDialogBreathe();
        // Seconds left until two hours after the last reroll. Example: a reroll 7000 seconds ago
        // leaves 200, which shows as 00:03:20.
        var timeCountDown = REFRESH_HOUR * 60 * 60 - (int)(DateTime.Now - lastRefreshDate).TotalSeconds;
        refreshTimeCountDown.text = $"{(timeCountDown / 3600).ToString("00")}:{((timeCountDown / 60) % 60).ToString("00")}:{(timeCountDown % 60).ToString("00")}";
        // The timed reroll does not spend a daily refresh.
        if (timeCountDown <= 0)
        {
            // RefreshLottery sets lastRefreshDate to now, so the countdown restarts at two hours
            // and this fires once per period.
            RefreshLottery(false);
        }
    }

    private void LotteryClick()
    {
        int freeCount = PlayerPrefs.GetInt(FREE_LOTTERY_KEY, 1);
        // The empty pool is checked first, so no ticket or ad is spent on a pool with nothing
        // left.
        if (GetRestLotteryIndex().Count == 0)
        {
            ToastManager.Instance.ShowToast("奖池已抽完，请刷新奖池");
        }
        else if (freeCount > 0)
        {
            // A ticket is taken and the draw runs at once. Once tickets reach 0, a draw runs only
            // in the ad callback.
            PlayerPrefs.SetInt(FREE_LOTTERY_KEY, freeCount - 1);
            Lottery();
        }
        else
        {
            AdvertisementManager.Instance.LoadRewardAd(Lottery, AdvertisementConst.ChouJiangEWai);
        }
    }

    private List<int> GetRestLotteryIndex()
    {
        // Example: a pool of 6 with indexes 0 and 2 drawn gives 1, 3, 4 and 5.
        List<int> restIndex = new List<int>();
        var alreadyLotteryData = Singleton<UserManager>.Instance.GetAlreadyLotteryIndex();
        for (int i = 0; i < Singleton<UserManager>.Instance.GetLotteryData().Count; i++)
        {
            if (!alreadyLotteryData.Contains(i))
            {
                restIndex.Add(i);
            }
        }
        return restIndex;
    }

    private void Lottery()
    {
        var restIndex = GetRestLotteryIndex();
        // The integer Random.Range excludes its upper bound, so any remaining index can be picked.
        int index = restIndex[UnityEngine.Random.Range(0, restIndex.Count)];
        RewardData rewardData = Singleton<UserManager>.Instance.GetLotteryData()[index];
        SingletonMono<RewardManager>.Instance.GetReward(rewardData, true);
        var alreadyLotteryData = Singleton<UserManager>.Instance.GetAlreadyLotteryIndex();
        // The drawn list is read, extended and written back, so the won tile stays marked after
        // the dialog closes.
        alreadyLotteryData.Add(index);
        Singleton<UserManager>.Instance.SetAlreadyLotteryIndex(alreadyLotteryData);
        Singleton<DailyMissionManager>.Instance.MarkDailyMission(DailyMissionEnum.Lottery);
        RefreshItemList();
    }

    private void AdRefreshClick()
    {
        var lastFreeRefreshTime = Singleton<UserManager>.Instance.GetLotteryRefreshBtnClickDate();
        // Hours are truncated. Example: 1 hour 59 minutes counts as 1, which leads to the ad
        // route.
        var hour = (int)(DateTime.Now - lastFreeRefreshTime).TotalHours;
        // A daily count of zero blocks both the free refresh and the ad refresh.
        if (Singleton<UserManager>.Instance.GetTodayLotteryRefreshCount() == 0)
        {
            ToastManager.Instance.ShowToast("今日已无刷新次数，放松一下吧！");
        }
        else if (hour >= REFRESH_HOUR)
        {
            // The click date is stored only on the free route, so an ad refresh does not restart
            // the two-hour wait for the next free one.
            Singleton<UserManager>.Instance.SetLotteryRefreshBtnClickDate(DateTime.Now);
            RefreshLottery();
        }
        else
        {
            AdvertisementManager.Instance.LoadRewardAd(AdRefreshLottery, AdvertisementConst.ChouJiangShuaXin);
        }
    }

    private void AdRefreshLottery()
    {
        RefreshLottery();
    }

    /// <summary>
    /// The buttons use the default true and spend one daily refresh. The timed reroll passes false.
    /// </summary>
    private void RefreshLottery(bool minusCount = true)
    {
        if (minusCount)
        {
            var lotteryFreshCount = Singleton<UserManager>.Instance.GetTodayLotteryRefreshCount();
            // The pre-decrement stores the count minus one, for example 20 becomes 19.
            Singleton<UserManager>.Instance.SetTodayLotteryRefreshCount(--lotteryFreshCount);
            RefreshRefreshCountText();
        }
        // Both the field and the stored date are reset, so the countdown shown on breathe restarts
        // from two hours.
        lastRefreshDate = DateTime.Now;
        Singleton<UserManager>.Instance.SetLastLotteryRefreshDate(DateTime.Now);
        List<RewardData> lotteryDataList = new List<RewardData>();
        // One reward is chosen per tile, so the pool length equals the tile count that
        // RefreshItemList indexes by.
        for (int i = 0; i < lotteryItemList.Length; i++)
        {
            var lotteryList = SingletonMono<RewardManager>.Instance.GetLotteryRewardDataList();
            lotteryDataList.Add(SingletonMono<RewardManager>.Instance.ChooseRewardInRewardDataList(lotteryList));
        }
        Singleton<UserManager>.Instance.SetLotteryData(lotteryDataList);
        // Clearing the drawn indexes makes every tile of the new pool drawable.
        Singleton<UserManager>.Instance.SetAlreadyLotteryIndex(new List<int>());
        RefreshItemList();
    }

    private void RefreshItemList()
    {
        freeLotteryText.text = "免费抽奖券:" + PlayerPrefs.GetInt(FREE_LOTTERY_KEY, 1);
        var lotteryData = Singleton<UserManager>.Instance.GetLotteryData();
        // Nothing is shown until the first reroll has saved a pool.
        if (lotteryData.Count == 0) return;
        var alreadyLotteryData = Singleton<UserManager>.Instance.GetAlreadyLotteryIndex();
        for (int i = 0; i < lotteryItemList.Length; i++)
        {
            // Each tile gets its reward and whether that index has been drawn.
            lotteryItemList[i].SetData(lotteryData[i], alreadyLotteryData.Contains(i));
        }

        var hour = (int)(DateTime.Now - Singleton<UserManager>.Instance.GetLotteryRefreshBtnClickDate()).TotalHours;
        // The free and ad refresh markers follow the same two-hour rule that AdRefreshClick uses.
        freeRefresh.gameObject.SetActive(hour >= REFRESH_HOUR);
        adRefresh.gameObject.SetActive(hour < REFRESH_HOUR);
    }

    private void RefreshRefreshCountText()
    {
        // The count shown is the stored daily count, so it also reflects the reset done on entry.
        refreshCountText.text =
            "剩余刷新次数:" + Singleton<UserManager>.Instance.GetTodayLotteryRefreshCount().ToString();
    }
}
