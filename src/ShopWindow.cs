/*
 * Runs a shop whose slots are refilled with rewards chosen by RewardManager every two hours, on a
 * free button press, or after a rewarded ad. The stock and the indices of bought slots live in
 * UserManager, and RefreshItemList redraws the slots from that stored data. A daily allowance of
 * manual refreshes is restored on entry when a new day has started. Each manual refresh spends
 * one; timed refreshes spend none.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopWindow:UIBase
{
    const int REFRESH_COUNT_PER_DAY = 20;
    /// <summary>
    /// Hours that must pass since the last free-refresh click before another click is free instead
    /// of needing an ad.
    /// </summary>
    const int REFRESH_HOUR = 2;
    public Text refreshCountText;
    public ShopItem[] shopItemList;
    public Text refreshTimeCountDown;
    public Button refreshRewardBtn;
    public GameObject freeRefresh;
    public GameObject adRefresh;
    private DateTime lastRefreshDate;
    List<int> wholeLotteryIndex = new List<int>();


    public override void DoOnEntering(System.Object data)
    {

        wholeLotteryIndex.Clear();
        for (int i = 0; i < shopItemList.Length; i++)
        {
            wholeLotteryIndex.Add(i);
        }
        // Loaded before RefreshItemList so the Update countdown starts from the saved refresh
        // time, not the default DateTime.
        lastRefreshDate= Singleton<UserManager>.Instance.GetLastShopRefreshDate();
        RefreshItemList();
        gameObject.SetActive(true);
        // Paired with RemoveListener in DoOnExiting so repeated entries do not stack click
        // handlers.
        refreshRewardBtn.onClick.AddListener(AdRefreshClick);
        var shopRefreshDate = Singleton<UserManager>.Instance.GetShopRefreshCountDate();
        // Whole days from midnight of the stored count date to now. For example, stored yesterday
        // at 23:00 and now 01:00 gives 1, so the allowance is restored.
        var hour =(int)(DateTime.Now - new DateTime(shopRefreshDate.Year,shopRefreshDate.Month,shopRefreshDate.Day,0,0,0)).TotalDays;
        if (hour!=0)
        {
            Singleton<UserManager>.Instance.SetShopRefreshCountDate(DateTime.Now);
            Singleton<UserManager>.Instance.SetTodayShopRefreshCount(REFRESH_COUNT_PER_DAY);
        }
        RefreshRefreshCountText();
    }

    public override void DoOnResuming(System.Object data)
    {
        base.DoOnResuming(data);
    }

    public override void DoOnPausing(System.Object data)
    {
        base.DoOnPausing(data);
    }

    public override void DoOnExiting(System.Object data)
    {
        gameObject.SetActive(false);
        refreshRewardBtn.onClick.RemoveListener(AdRefreshClick);
    }

    public void Update()
    {
        var timeSpan = DateTime.Now - lastRefreshDate;
        // Seconds left in the two-hour cycle. After 1h30m has passed, 7200 - 5400 = 1800, shown as
        // 00:30:00.
        var timeCountDown = 2 * 60 * 60 - (int)timeSpan.TotalSeconds;
        refreshTimeCountDown.text = $"{(timeCountDown / 3600).ToString("00")}:{((timeCountDown / 60) % 60).ToString("00")}:{(timeCountDown % 60).ToString("00")}";
        //刷新時間到，刷新商品
        if (timeCountDown <= 0)
        {
            RefreshShop(false);
        }
    }

    private void AdRefreshClick()
    {
        var lastFreeRefreshTime = Singleton<UserManager>.Instance.GetShopRefreshBtnClickDate();
        var hour = (int)(DateTime.Now - lastFreeRefreshTime).TotalHours;
        // An empty allowance blocks both paths. Otherwise the two-hour rule picks a free refresh
        // over a rewarded ad.
        if (Singleton<UserManager>.Instance.GetTodayShopRefreshCount() == 0)
        {
            ToastManager.Instance.ShowToast("今日已无刷新次数，放松一下吧！");
        }
        else if (hour >= REFRESH_HOUR)
        {
            Singleton<UserManager>.Instance.SetShopRefreshBtnClickDate(System.DateTime.Now);
            RefreshShop();
        }
        else
        {
            // The refresh is handed over as the ad callback, and the allowance is spent when that
            // callback fires.
            AdvertisementManager.Instance.LoadRewardAd(AdRefreshShop, AdvertisementConst.ShangDianShuaXin);
        }
    }

    private void AdRefreshShop()
    {
        RefreshShop();
    }

    private void RefreshShop(bool minusCount=true)
    {
        if (minusCount)
        {
            var shopFreshCount = Singleton<UserManager>.Instance.GetTodayShopRefreshCount();
            Singleton<UserManager>.Instance.SetTodayShopRefreshCount(--shopFreshCount);
            RefreshRefreshCountText();
        }
        lastRefreshDate = DateTime.Now;
        Singleton<UserManager>.Instance.SetLastShopRefreshDate(System.DateTime.Now);
        List<RewardData> userShopDataList = new List<RewardData>();
        for (int i = 0; i < shopItemList.Length; i++)
        {
            // One pick per UI slot, so the stored list length matches shopItemList.Length, which
            // RefreshItemList relies on when indexing.
            var shopList = SingletonMono<RewardManager>.Instance.GetShopRewardDataList();
            RewardData rewardData = SingletonMono<RewardManager>.Instance.ChooseRewardInRewardDataList(shopList);
            userShopDataList.Add(rewardData);
        }
        Singleton<UserManager>.Instance.SetShopData(userShopDataList);
        // Bought markers are slot indices, so they are cleared because they referred to the
        // previous stock.
        Singleton<UserManager>.Instance.SetAlreadyBuyedData(new List<int>());
        RefreshItemList();
    }

    public void RefreshItemList()
    {
        var userShopData = Singleton<UserManager>.Instance.GetShopData();
        // When nothing is stored yet, the slots and refresh buttons are left untouched.
        if (userShopData.Count == 0) return;
        var alreadyBuyedData = Singleton<UserManager>.Instance.GetAlreadyBuyedData();
        for (int i = 0; i < shopItemList.Length; i++)
        {
            shopItemList[i].SetData(new ShopItemData(){index = i,rewardData = userShopData[i],shopWindow = this}, alreadyBuyedData.Contains(i));
        }

        var shopBtnClickDate = Singleton<UserManager>.Instance.GetShopRefreshBtnClickDate();
        var hour = (int)(DateTime.Now - shopBtnClickDate).TotalHours;
        freeRefresh.gameObject.SetActive(hour >= REFRESH_HOUR);
        adRefresh.gameObject.SetActive(hour < REFRESH_HOUR);
    }

    private void RefreshRefreshCountText()
    {
        refreshCountText.text = 
            "剩余刷新次数:" + Singleton<UserManager>.Instance.GetTodayShopRefreshCount().ToString();
    }
}
