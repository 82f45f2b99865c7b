/*
 * Stores the battle pass's free and ad reward lists and a stage cap as an asset.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "BattlePassConfig")]
public class BattlePassConfig : ScriptableObject
{
    public int maxStage;

    public List<BattlePassRewardData> freeReward;
    public List<BattlePassRewardData> adReward;
}
