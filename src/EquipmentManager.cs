/*
 * Holds the equipment config that Equipment looks up by Id, plus the RefineCost type carrying four
 * long amounts. EquipmentRefineCost gives a level-based cost: level 2 costs 45 coins and 9 pieces.
 */
using UnityEngine;
[System.Serializable]
public class RefineCost
{
    public long coinCost;
    public long diamondCost;
    public long equipPieces;
    public long gemstonePieces;

}

public class EquipmentManager : SingletonMono<EquipmentManager>
{
    public EquipmentConfig equipmentConfig;

    /// <summary>
    /// 装备强化花费
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public RefineCost EquipmentRefineCost(int level)
    {
        var cost = new RefineCost();
        cost.coinCost = (level + 1) * 15;
        cost.equipPieces = (level + 1) * 3;
        return cost;
    }
}
