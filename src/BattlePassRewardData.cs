/*
 * Links one reward to the 1-based battle pass position it belongs to.
 */
using System;
using UnityEngine;

[Serializable]
public class BattlePassRewardData
{
    public int passIndex;
    public RewardData rewardData;
}
