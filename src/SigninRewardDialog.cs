/*
 * Shows the sign-in reward calendar and grants the next day's reward. The last value in the saved
 * index list counts the days already claimed. Entering the dialog marks items below that count as
 * claimed. A claim grants the reward at that count, appends count + 1 and saves the list. The
 * ad-backed claim differs only in granting the reward twice. RefreshBtn disables both claims for
 * the rest of the calendar day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SigninRewardDialog : DialogBase
{
    public SigninRewardItem[] signinRewardItemList;
    public Button applyReward;
    public Button AdRewardBtn;
    public Text applyRewardText;
    public Text AdRewadrText;

    public Button closeBtn;

    public override void OnDialogEnter(object data)
    {
        base.OnDialogEnter(data);
        List<RewardData> rewardDataList = SingletonMono<RewardManager>.Instance.GetSigninRewardDataList();
        List<int> AlreadySinginIndex = Singleton<UserManager>.Instance.GetAlreadySinginRewardIndex();
        for (int i = 0; i < signinRewardItemList.Length; i++)
        {
            RewardData currentRewardData = rewardDataList[i];
            SigninRewardItem currentSigninRewardItem = signinRewardItemList[i];
            // For example, a saved list of [1, 2, 3] has last value 3, so items 0, 1 and 2 show as
            // claimed. An empty list gives 0, and none do.
            if (AlreadySinginIndex != null && i < AlreadySinginIndex.LastOrDefault())
            {
                currentSigninRewardItem.SetData(currentRewardData, true);
            }
            else
            {
                currentSigninRewardItem.SetData(currentRewardData, false);
            }

        }

        RefreshBtn();
        // Listeners are added on every enter, so OnDialogExit must remove the same three to avoid
        // duplicate handlers on the next open.
        applyReward.onClick.AddListener(OnApplyRewardBtnClick);
        closeBtn.onClick.AddListener(HideDialog);
        AdRewardBtn.onClick.AddListener(AdRewardClick);
    }


    public override void OnDialogExit()
    {
        closeBtn.onClick.RemoveListener(HideDialog);
        applyReward.onClick.RemoveListener(OnApplyRewardBtnClick);
        AdRewardBtn.onClick.RemoveListener(AdRewardClick);
        base.OnDialogExit();
    }



    private void OnApplyRewardBtnClick()
    {
        // The claim date is saved first, so RefreshBtn below already sees today's claim.
        Singleton<UserManager>.Instance.SetAlreadySigninRewardDate(DateTime.Now);
        List<int> AlreadySinginIndex = Singleton<UserManager>.Instance.GetAlreadySinginRewardIndex();
        int rewardIndex = 1;

        // On the first claim there is no saved list, so reward 0 is given and a fresh list is
        // started.
        if (AlreadySinginIndex == null || AlreadySinginIndex.Count == 0)
        {
            AlreadySinginIndex = new List<int>();
            rewardIndex = 0;
        }
        else
        {
            // The next unclaimed day is the last saved value. For example, after [1, 2] the reward
            // at index 2 is given and 3 is appended.
            rewardIndex = AlreadySinginIndex.LastOrDefault();
        }

        RewardData dataRewardData = SingletonMono<RewardManager>.Instance.GetSigninRewardDataList()[rewardIndex];
        SingletonMono<RewardManager>.Instance.GetReward(dataRewardData, true);
        AlreadySinginIndex.Add(rewardIndex + 1);

        // Marks only the claimed item instead of redrawing the whole calendar.
        signinRewardItemList[rewardIndex].SetData(SingletonMono<RewardManager>.Instance.GetSigninRewardDataList()[rewardIndex], true);

        Singleton<UserManager>.Instance.SetAlreadySinginRewardIndex(AlreadySinginIndex);

        RefreshBtn();

    }

    private void AdRewardClick()
    {
        // DoubleReward is passed as the callback to LoadRewardAd.
        AdvertisementManager.Instance.LoadRewardAd(DoubleReward, AdvertisementConst.QianDaoShuangBei);
    }

    private void DoubleReward()
    {
        Singleton<UserManager>.Instance.SetAlreadySigninRewardDate(DateTime.Now);
        List<int> AlreadySinginIndex = Singleton<UserManager>.Instance.GetAlreadySinginRewardIndex();
        int rewardIndex = 1;

        if (AlreadySinginIndex == null || AlreadySinginIndex.Count == 0)
        {
            AlreadySinginIndex = new List<int>();
            rewardIndex = 0;
        }
        else
        {
            rewardIndex = AlreadySinginIndex.LastOrDefault();
        }

        RewardData dataRewardData = SingletonMono<RewardManager>.Instance.GetSigninRewardDataList()[rewardIndex];
        SingletonMono<RewardManager>.Instance.GetReward(dataRewardData, true);
        // Grants the same reward a second time. Otherwise this repeats the normal claim step for
        // step.
        SingletonMono<RewardManager>.Instance.GetReward(dataRewardData, true);
        AlreadySinginIndex.Add(rewardIndex + 1);

        signinRewardItemList[rewardIndex].SetData(SingletonMono<RewardManager>.Instance.GetSigninRewardDataList()[rewardIndex], true);

        Singleton<UserManager>.Instance.SetAlreadySinginRewardIndex(AlreadySinginIndex);

        RefreshBtn();
    }

    private void RefreshBtn()
    {
        DateTime alreadySinginTime = Singleton<UserManager>.Instance.GetAlreadySigninRewardDate();
        // Days are counted from midnight of the claim day. A claim at 23:00 yesterday gives 1 at
        // 00:30 today, while a claim earlier today gives 0.
        int t = ((DateTime.Now - new DateTime(alreadySinginTime.Year, alreadySinginTime.Month, alreadySinginTime.Day, 0, 0, 0))).Days;

        // Both claim buttons stay off while t is 0, meaning a claim was made today.
        applyReward.interactable = t == 0 ? false : true;
        AdRewardBtn.interactable = t == 0 ? false : true;

        applyRewardText.text = t == 0 ? "已领取" : "领取奖励";
    }

}
