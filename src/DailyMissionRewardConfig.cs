/*
 * Holds the reward for each of the nine daily mission kinds as one RewardData field apiece. The
 * fields are edited in the Unity inspector under a heading per mission, and the asset is created
 * through the CreateAssetMenu entry.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DialyMissionRewardConfig")]
public class DailyMissionRewardConfig : ScriptableObject
{
    [Header("每日任务-击败敌人")]
    public RewardData defeatEnemyDailyMissionReward;
    [Header("每日任务-精炼装备")]
    public RewardData refineEquipDailyMissionReward;
    [Header("每日任务-分解装备")]
    public RewardData decomposeEquipDailyMissionReward;
    [Header("每日任务-商店购买")]
    public RewardData buyShopItemDailyMissionReward;
    [Header("每日任务-抽奖")]
    public RewardData lotteryDailyMissionReward;
    [Header("每日任务-看广告")]
    public RewardData seeADDailyMissionReward;
    [Header("每日任务-挑战副本")]
    public RewardData gameCopyMissionReward;
    [Header("每日任务-重铸装备")]
    public RewardData rebuildEquipMisssionReward;
    [Header("每日任务-洗练装备")]
    public RewardData clearEquipMissionReward;
}
