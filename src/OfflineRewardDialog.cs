/*
 * Reports and grants rewards for a number of offline minutes passed as int dialog data. The
 * summary text and GetReward both ask RewardManager for the defeat count, coin and experience from
 * the same minute count. Applying grants once; watching a reward ad grants twice through
 * AdDoubleReward; both then hide the dialog.
 */
using TapTap.TapDB.Unity;
using UnityEngine;
using UnityEngine.UI;

public class OfflineRewardDialog : DialogBase
{
    public Text coinRewardText;
    public Button applyReward;

    public Button AdRewardBtn;

    /// <summary>
    /// Offline minutes kept from entry so GetReward can recompute the amounts.
    /// </summary>
    private int offlineMinutes;

    public override void OnDialogEnter(object data)
    {
        offlineMinutes = (int)data; 

        coinRewardText.text = string.Format("离线期间共击败{0}个怪物\n奖励\n{1}金币\n{2}经验", SingletonMono<RewardManager>.Instance.GetOfflineDefeatMonsterCount(offlineMinutes).ToString(), SingletonMono<RewardManager>.Instance.GetOfflineCoinReward(offlineMinutes).ToString()
        , SingletonMono<RewardManager>.Instance.GetOfflineExpReward(offlineMinutes).ToString());

        applyReward.onClick.AddListener(OnApplyRewardBtnClick);
        AdRewardBtn.onClick.AddListener(AdRewardClick);
    }

    public override void OnDialogExit()
    {
        applyReward.onClick.RemoveListener(OnApplyRewardBtnClick);
        AdRewardBtn.onClick.RemoveListener(AdRewardClick);

        CloseBG();
    }

    private void OnApplyRewardBtnClick()
    {
        GetReward();
        HideDialog();
    }

    /// <summary>
    /// Grants coin, then experience, then game-copy rewards for the user's current level and wave
    /// checkpoints and the offline defeat count.
    /// </summary>
    private void GetReward()
    {
        //生成金币奖励
        long coinReward = SingletonMono<RewardManager>.Instance.GetOfflineCoinReward(offlineMinutes);
        SingletonMono<RewardManager>.Instance.GenerateCoinReward(coinReward);

        //生成经验奖励
        long expReward = SingletonMono<RewardManager>.Instance.GetOfflineExpReward(offlineMinutes);
        SingletonMono<RewardManager>.Instance.GenerateExperienceReward(expReward);

        //生成副本奖励
        int userLevel = Singleton<UserManager>.Instance.GetUserLevelCheckPoint();
        int userWave = Singleton<UserManager>.Instance.GetUserWaveCheckPoint();
        SingletonMono<GameCopyManager>.Instance.GenerateOfflineReward(userLevel,userWave, SingletonMono<RewardManager>.Instance.GetOfflineDefeatMonsterCount(offlineMinutes));
    }

    private void AdRewardClick()
    {
        // AdDoubleReward is passed as the callback together with this dialog's ad placement
        // constant.
        AdvertisementManager.Instance.LoadRewardAd(AdDoubleReward, AdvertisementConst.LiXianShuangBei);
    }

    private void AdDoubleReward()
    {
        GetReward();
        GetReward();
        HideDialog();
    }

}
