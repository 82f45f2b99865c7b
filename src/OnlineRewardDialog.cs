/*
 * Lets the player collect the current online reward once TopMenuUI's nextOnlineRewardDate has
 * passed, either once or, after a reward ad, twice. The TopMenuUI passed as dialog data supplies
 * the due time and the reward's enum; after a grant the reward is marked collected, TopMenuUI
 * refreshes, and the next reward is loaded and shown.
 */
using System;
using TapTap.TapDB.Unity;
using UnityEngine;
using UnityEngine.UI;

public class OnlineRewardDialog : DialogBase
{
    public Button applyRewardBtn;
    public Button DoubleRwardBtn;
    public Button closeDialogBtn;
    public Text timeText;
    public OnlineRewardItem onlineRewardItem;

    private TopMenuUI topMenuUI;
    private RewardData rewardData;

    public override void OnDialogEnter(object data)
    {
        topMenuUI = (TopMenuUI)data;
        RefreshRewardData();
        base.OnDialogEnter(data);

        closeDialogBtn.onClick.AddListener(HideDialog);
        applyRewardBtn.onClick.AddListener(OnApplyRewardBtnClick);
        DoubleRwardBtn.onClick.AddListener(AdDoubleRewardClick);
    }

    public override void OnDialogExit()
    {
        applyRewardBtn.onClick.RemoveListener(OnApplyRewardBtnClick);
        closeDialogBtn.onClick.RemoveListener(HideDialog);
        DoubleRwardBtn.onClick.RemoveListener(AdDoubleRewardClick);
        base.OnDialogExit();
    }

    public override void OnDialogBreathe()
    {
        base.OnDialogBreathe();
        // Both buttons are usable only once the due time is reached.
        applyRewardBtn.interactable = topMenuUI.nextOnlineRewardDate <= DateTime.Now;
        DoubleRwardBtn.interactable = topMenuUI.nextOnlineRewardDate <= DateTime.Now;
        if (topMenuUI.nextOnlineRewardDate > System.DateTime.Now)
        {
            // Remaining seconds are shown as minutes:seconds, e.g. 125 seconds gives 02:05;
            // minutes are not capped, so 120 minutes prints 120.
            int time = (int)(topMenuUI.nextOnlineRewardDate - System.DateTime.Now).TotalSeconds;
            timeText.text = string.Format("{0}:{1}", (time / 60).ToString("00"), (time % 60).ToString("00"));
        }
        else
        {
            timeText.text = "可领取";
        }
    }

    private void OnApplyRewardBtnClick()
    {
        SingletonMono<RewardManager>.Instance.GetReward(rewardData,true);
        // Marks the enum topMenuUI still holds before RefreshOnlineReward runs, so the reward just
        // granted is the one recorded.
        Singleton<UserManager>.Instance.SetAlreadyGetOnlineReward(topMenuUI.nextOnlineRewardEnum);
        topMenuUI.RefreshOnlineReward();
        RefreshRewardData();
    }

    private void AdDoubleRewardClick()
    {
        AdvertisementManager.Instance.LoadRewardAd(DoubleReward, AdvertisementConst.ZaiXianDaojiShiShuangBei);
    }

    private void DoubleReward()
    {
        SingletonMono<RewardManager>.Instance.GetReward(rewardData,true);
        SingletonMono<RewardManager>.Instance.GetReward(rewardData,true);
        Singleton<UserManager>.Instance.SetAlreadyGetOnlineReward(topMenuUI.nextOnlineRewardEnum);
        topMenuUI.RefreshOnlineReward();
        RefreshRewardData();
    }

    private void RefreshRewardData()
    {
        // Reloaded after each grant so the shown item and the next grant use the current reward.
        rewardData = Singleton<UserManager>.Instance.GetCurrentOnlineRewardData();
        onlineRewardItem.SetData(rewardData);
    }

}
