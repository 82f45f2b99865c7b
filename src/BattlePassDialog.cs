/*
 * Shows one row per wave position, up to the battle pass maxStage, and lets the player claim the
 * next reward on a free track and an ad track. Each claim reads that track's claimed index from
 * UserManager. It checks the next reward against the player's current wave, grants the reward,
 * stores the index plus one and refreshes the shown rows. Button listeners are added on enter and
 * removed on exit, so reopening the dialog does not stack them.
 */
using System.Collections.Generic;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Battle pass track: one row per wave position up to maxStage. Rewards on each track are claimed
/// in order, the next one once its passIndex wave is reached; the ad track through an ad.
/// </summary>
public class BattlePassDialog : DialogBase
{
    public LoopListView2 loopListView;
    public Button freeRewardBtn;
    public Button adRewardBtn;
    public Button closeBtn;
    /// <summary>
    /// The list view is built only on the first entry, with its row count taken from maxStage at
    /// that moment. Later entries only refresh the shown rows.
    /// </summary>
    bool isFirst = true;

    public override void OnDialogEnter(object data)
    {
        base.OnDialogEnter(data);
        SingletonMono<RewardManager>.Instance.InitBattlePassData();
        if (isFirst)
        {
            isFirst = false;
            loopListView.InitListView(SingletonMono<RewardManager>.Instance.battlePassConfig.maxStage, OnGetItemByIndex);
        }
        loopListView.RefreshAllShownItem();
        freeRewardBtn.onClick.AddListener(OnFreeRewardBtnClick);
        adRewardBtn.onClick.AddListener(OnAdRewardBtnClick);
        closeBtn.onClick.AddListener(HideDialog);
    }

    public override void OnDialogExit()
    {
        freeRewardBtn.onClick.RemoveListener(OnFreeRewardBtnClick);
        adRewardBtn.onClick.RemoveListener(OnAdRewardBtnClick);
        closeBtn.onClick.RemoveListener(HideDialog);
        base.OnDialogExit();
    }

    private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        // A negative index produces no row.
        if (index < 0)
        {
            return null;
        }
        // Each row comes from the "BattlePassItemContainer" item prefab and is given its row
        // index.
        LoopListViewItem2 item = listView.NewListViewItem("BattlePassItemContainer");
        item.GetComponent<BattlePassItemContainer>().SetData(index);
        return item;
    }

    /// <summary>
    /// The player's global wave count, as BattlePassItemContainer counts it.
    /// </summary>
    private int GetCurrentWave()
    {
        int beforeStageLevel = Singleton<UserManager>.Instance.GetUserLevelCheckPoint() - 1;
        int beforeWave = Singleton<UserManager>.Instance.GetUserWaveCheckPoint() + 1;
        int countPerLevel = SingletonMono<EnemySpawner>.Instance.stageConfig.wavePerStage;
        // Example: level checkpoint 3, wave checkpoint 4 and 10 waves per stage give 2 * 10 + 5 =
        // 25.
        return beforeStageLevel * countPerLevel + beforeWave;
    }

    /// <summary>
    /// The next reward of a track, or null when it is not reached yet (with a toast).
    /// </summary>
    private BattlePassRewardData GetNextReward(List<BattlePassRewardData> rewardList, int claimedIndex)
    {
        int next = claimedIndex + 1;
        // The same toast appears when the track is fully claimed and when the next passIndex is
        // not reached. Example: claimed index 0 and next passIndex 30 at wave 25 returns null.
        if (next >= rewardList.Count || GetCurrentWave() < rewardList[next].passIndex)
        {
            ToastManager.Instance.ShowToast("尚未达到领取条件");
            return null;
        }
        return rewardList[next];
    }

    private void OnFreeRewardBtnClick()
    {
        int claimedIndex = Singleton<UserManager>.Instance.GetFreeBattlePassIndex();
        var reward = GetNextReward(SingletonMono<RewardManager>.Instance.battlePassConfig.freeReward, claimedIndex);
        if (reward == null)
        {
            return;
        }
        SingletonMono<RewardManager>.Instance.GetReward(reward.rewardData, true);
        // The claimed index advances only after the reward has been granted.
        Singleton<UserManager>.Instance.SetFreeBattlePassIndex(claimedIndex + 1);
        loopListView.RefreshAllShownItem();
    }

    private void OnAdRewardBtnClick()
    {
        int claimedIndex = Singleton<UserManager>.Instance.GetADBattlePassIndex();
        var reward = GetNextReward(SingletonMono<RewardManager>.Instance.battlePassConfig.adReward, claimedIndex);
        if (reward == null)
        {
            return;
        }
        // The wave check runs before the ad. The grant and the index update run only in the ad
        // callback, using the claimedIndex captured at the moment of the click.
        AdvertisementManager.Instance.LoadRewardAd(() =>
        {
            SingletonMono<RewardManager>.Instance.GetReward(reward.rewardData, true);
            Singleton<UserManager>.Instance.SetADBattlePassIndex(claimedIndex + 1);
            loopListView.RefreshAllShownItem();
        }, AdvertisementConst.TongXingZhengEWaiJiangLi);
    }
}
