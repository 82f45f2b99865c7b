/*
 * Sells one shop tile. Entry casts the data to ShopItemData, shows the name and price, and hides
 * the extra button for free goods. Buying free goods plays an ad first, while priced goods are
 * bought at once. The extra claim checks the cost before its ad, and BuyShopItem checks it again
 * when the purchase runs. A purchase deducts the price, grants the goods, records the slot index,
 * counts the daily mission, refreshes the shop window and closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Buys one shop tile. The data argument is the tile's ShopItemData. Priced goods pay coin or
/// diamond; free goods are paid with an ad. For priced goods the extra claim pays the price, watches
/// an ad and gets the goods twice.
/// </summary>
public class BuyShopItemDialog : DialogBase
{
    public Text itemName;
    public Text priceText;
    public Button buyBtn;
    public Button adExtraBtn;
    public Button closeBtn;

    private ShopItemData shopItemData;

    public override void OnDialogEnter(object data)
    {
        base.OnDialogEnter(data);
        shopItemData = (ShopItemData)data;
        RewardData rewardData = shopItemData.rewardData;
        itemName.text = rewardData.Name;
        if (rewardData.isFree)
        {
            priceText.text = "观看广告免费领取";
        }
        else if (rewardData.cost.coinCost > 0)
        {
            priceText.text = "金币:" + rewardData.cost.coinCost;
        }
        else
        {
            priceText.text = "钻石:" + rewardData.cost.diamondCost;
        }
        // The extra claim exists only for priced goods.
        adExtraBtn.gameObject.SetActive(!rewardData.isFree);
        buyBtn.onClick.AddListener(OnBuyBtnClick);
        adExtraBtn.onClick.AddListener(OnAdExtraBtnClick);
        closeBtn.onClick.AddListener(HideDialog);
    }

    public override void OnDialogExit()
    {
        buyBtn.onClick.RemoveListener(OnBuyBtnClick);
        adExtraBtn.onClick.RemoveListener(OnAdExtraBtnClick);
        closeBtn.onClick.RemoveListener(HideDialog);
        base.OnDialogExit();
    }

    private void OnBuyBtnClick()
    {
        if (shopItemData.rewardData.isFree)
        {
            AdvertisementManager.Instance.LoadRewardAd(() => BuyShopItem(1), AdvertisementConst.ShangDianGouMai);
        }
        else
        {
            BuyShopItem(1);
        }
    }

    private void OnAdExtraBtnClick()
    {
        // The cost is checked before the ad, so an ad is not played for a purchase the balance
        // cannot cover.
        if (!CheckCost())
        {
            return;
        }
        AdvertisementManager.Instance.LoadRewardAd(() => BuyShopItem(2), AdvertisementConst.ShangDianEWaiLingQu);
    }

    private bool CheckCost()
    {
        RewardData rewardData = shopItemData.rewardData;
        if (rewardData.isFree)
        {
            return true;
        }
        // Each currency is checked on its own, and a zero cost always passes. Example: 50 coins
        // against a cost of 100 shows the coin toast and returns false.
        if (Singleton<UserManager>.Instance.GetUserCoin() < rewardData.cost.coinCost)
        {
            ToastManager.Instance.ShowToast("金币不足");
            return false;
        }
        if (Singleton<UserManager>.Instance.GetUserDiamond() < rewardData.cost.diamondCost)
        {
            ToastManager.Instance.ShowToast("钻石不足");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Pays the price (free goods cost nothing), grants the goods count times, marks the slot bought
    /// and counts the daily mission.
    /// </summary>
    private void BuyShopItem(int count)
    {
        if (!CheckCost())
        {
            return;
        }
        RewardData rewardData = shopItemData.rewardData;
        if (!rewardData.isFree)
        {
            long coin = Singleton<UserManager>.Instance.GetUserCoin();
            // The price is paid once whatever count is. With a coin cost of 100 and count 2, the
            // player loses 100 coins and gets the goods twice.
            Singleton<UserManager>.Instance.SetUserCoin(coin - rewardData.cost.coinCost, true);
            long diamond = Singleton<UserManager>.Instance.GetUserDiamond();
            // Both currencies are deducted, and a cost of zero leaves that balance unchanged.
            Singleton<UserManager>.Instance.SetUserDiamond(diamond - rewardData.cost.diamondCost, true);
        }
        for (int i = 0; i < count; i++)
        {
            SingletonMono<RewardManager>.Instance.GetReward(rewardData, true);
        }
        var alreadyBuyedData = Singleton<UserManager>.Instance.GetAlreadyBuyedData();
        // The list is read, changed and written back through UserManager, so the bought slot is
        // stored.
        alreadyBuyedData.Add(shopItemData.index);
        Singleton<UserManager>.Instance.SetAlreadyBuyedData(alreadyBuyedData);
        Singleton<DailyMissionManager>.Instance.MarkDailyMission(DailyMissionEnum.BuyShopItem);
        // The shop window redraws so the bought tile shows its new state before the dialog closes.
        shopItemData.shopWindow.RefreshItemList();
        HideDialog();
    }
}
