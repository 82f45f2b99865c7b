/*
 * Asset, created from the editor's Create menu, that holds battle reward tuning values and several
 * reward pools, each a list of RewardData entries describing one possible reward and its chance to
 * appear.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战斗奖励配置
/// </summary>
[CreateAssetMenu(menuName = ("RewardConfig"))]
public class RewardConfig : ScriptableObject
{
    public float redLowDropRate;  // 红装掉落下限
    public float orangeLowDropRate;  //橙装掉落下限
    public float purpleLowDropRate;  //紫装掉落下限
    public float blueLowDropRate;  //蓝装掉落下限
    public float greenLowDropRate;//绿装掉落下限
    public float whiteLowDropRate;//白装掉落下限

    [Header("闯关金币(每个Stage不同)")]
    public long coinRewardPerStage;
    [Header("经验奖励(每个Stage不同)")]
    public long expPerStage;
    [Header("两分钟奖励池")]
    public List<RewardData> min2OnlineReward;
    [Header("五分钟奖励池")]
    public List<RewardData> min5OnlineReward;
    [Header("十分钟奖励池")]
    public List<RewardData> min10OnlineReward;
    [Header("二十分钟奖励池")]
    public List<RewardData> min20OnlineReward;
    [Header("三十分钟奖励池")]
    public List<RewardData> min30OnlineReward;

    /// <summary>
    /// Minutes of offline time counted per monster defeated, going by the header.
    /// </summary>
    [Header("离线几分钟击败一个怪物")]
    public int offlineDefeatMosterMinutesCount;

    [Header("七天签到奖励")]
    public List<RewardData> signinReward;
    [Header("商店奖励池")]
    public List<RewardData> shopReward;
    [Header("抽奖奖励池")]
    public List<RewardData> lotteryReward;
}

/// <summary>
/// One reward pool entry, serializable so that lists of it can be edited inside the RewardConfig
/// asset.
/// </summary>
[System.Serializable]
public class RewardData
{
    public string Name;//奖励名
    public RewardEnum rewardEnum;//奖励枚举
    public EquipmentLevelEnum equipmentLevel;//装备等级
    public int equipOrGemstoneId;//奖励装备id或者宝石id
    public GameCopyEnum gameCopyEnum;//活动副本枚举
    /// <summary>
    /// Chance of this entry appearing from its pool; nothing here makes a pool's chances add up to
    /// one.
    /// </summary>
    public float appearProb;//出现几率
    public bool isFree;//是否是免费装备
    public RefineCost cost;
}
