/*
 * Shows how much double-reward time is left and lets the player extend it by watching an ad. Every
 * breathe recomputes the countdown from the end date stored in UserManager. Each finished ad adds
 * 30 minutes to that date.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Watching an ad adds time to the double battle reward window (doubleRewardDate), counted from now
/// when the window is over, else from its end.
/// </summary>
public class DoubleRewardDialog : DialogBase
{
    const int DOUBLE_REWARD_MINUTES = 30;
    public Button adDoubleBtn;
    public Button closeBtn;
    public Text timeText;

    public override void OnDialogEnter(object data)
    {
        base.OnDialogEnter(data);
        adDoubleBtn.onClick.AddListener(AdDoubleClick);
        closeBtn.onClick.AddListener(HideDialog);
    }

    public override void OnDialogExit()
    {
        adDoubleBtn.onClick.RemoveListener(AdDoubleClick);
        closeBtn.onClick.RemoveListener(HideDialog);
        base.OnDialogExit();
    }

    public override void OnDialogBreathe()
    {
        base.OnDialogBreathe();
        DateTime doubleRewardDate = Singleton<UserManager>.Instance.GetDoubleRewardDate();
        // While the end date is in the future, the remaining time is shown as
        // hours:minutes:seconds.
        if (doubleRewardDate > DateTime.Now)
        {
            int totalSeconds = (int)(doubleRewardDate - DateTime.Now).TotalSeconds;
            // Example: 3725 seconds left shows 01:02:05. Hours are not wrapped at 24.
            timeText.text = $"{(totalSeconds / 3600).ToString("00")}:{(totalSeconds / 60 % 60).ToString("00")}:{(totalSeconds % 60).ToString("00")}";
        }
        else
        {
            timeText.text = "双倍奖励未开启";
        }
    }

    private void AdDoubleClick()
    {
        // Time is added only when the ad callback fires.
        AdvertisementManager.Instance.LoadRewardAd(AddDoubleRewardTime, AdvertisementConst.ZaiXianZhanDouShuangBei);
    }

    private void AddDoubleRewardTime()
    {
        DateTime doubleRewardDate = Singleton<UserManager>.Instance.GetDoubleRewardDate();
        // Example: an expired window becomes now + 30 minutes, while 10 minutes still left becomes
        // 40 minutes left.
        if (doubleRewardDate < DateTime.Now)
        {
            doubleRewardDate = DateTime.Now;
        }
        Singleton<UserManager>.Instance.SetDoubleRewardDate(doubleRewardDate.AddMinutes(DOUBLE_REWARD_MINUTES));
        ToastManager.Instance.ShowToast("双倍奖励时间增加" + DOUBLE_REWARD_MINUTES + "分钟");
    }
}
