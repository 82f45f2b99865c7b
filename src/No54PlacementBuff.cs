/*
 * Triggered when the owner is healed. With roughly a 30% chance, it raises the heal's
 * immediateEnergy by this buff's level, and the modified CureProcessorData then continues on to
 * later processing.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using System;
using UnityEngine;

/// <summary>
/// 当受到治疗时30%几率回复1点能量
/// </summary>
public class No54PlacementBuff : BuffBase {
    /// <summary>
    /// TakeCure trigger with infinite duration, so it applies to every heal received while
    /// attached.
    /// </summary>
    public No54PlacementBuff(ControlBase controlBase = null) : base(controlBase, global::BuffType.TakeCure, BuffEffectType.PositiveBuff, global::BuffCoverType.StandAlone, float.PositiveInfinity) {

    }

    public override int GetPriority() {
        return 0;
    }

    public override object ProcessBuffEffect(object data) {

        // data must be a CureProcessorData; there is no counter filter here.
        CureProcessorData cureData = data as CureProcessorData;

        float randomValue = UnityEngine.Random.Range(0.0f, 1.0f);
        // Rolls from 0 to just under 0.30 succeed.
        if (randomValue < 0.30f) {
            // The energy bonus adds onto what earlier buffs put there. Level 2 adds 2 energy to
            // the heal.
            cureData.immediateEnergy += level;
        }

        return data;
    }

    public override Type GetAnimationType() {
        return typeof(No54PlacementBuffAnimation);
    }

    public override string GetBuffDescribe() {
        // The displayed amount is the raw level, matching the amount added above.
        return $"当受到治疗时，30%几率回复{level}点能量";
    }
    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum) {
        return $"当受到治疗时，30%几率回复{(int)levelEnum}点能量";
    }

    public override int GetBuffId() {
        return 54;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null) {
        No54PlacementBuff buff = new No54PlacementBuff(controlBase);
        // Each owner gets its own instance and level.
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
