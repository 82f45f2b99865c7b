/*
 * Serializable pair of an equipment level enum value and a tier number, both set by the
 * constructor.
 */
using System;
using UnityEngine;
using DG.Tweening;

[Serializable]
public class EquipmentParam
{
    public EquipmentLevelEnum EquipmentLevel;    //装备的等级
    public int Level;  //装备的阶级
    public EquipmentParam(EquipmentLevelEnum equipmentLevel, int level)
    {
        EquipmentLevel = equipmentLevel;
        Level = level;
    }
}
