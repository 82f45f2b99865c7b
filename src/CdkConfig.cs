/*
 * Asset holding the same fields as CdkBody: reward amounts, an experience value, a version
 * threshold and a list of extra rewards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "CdkConfig", menuName = "CdkConfig")]
public class CdkConfig : ScriptableObject
{
    public int Version;
    public int Coin;
    public int Diamon;
    public int EquipmentPiece;
    public int GemstonPiece;
    public long Exp;
    //额外的奖励
    public List<RewardData> rewardDatas;
}
