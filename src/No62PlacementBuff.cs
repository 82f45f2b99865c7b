/*
 * Fires on the owner's outgoing damage. About 30% of the time, it raises the DemageProcessorData's
 * immediateEnergy by this buff's level, and the modified data is returned for later processing.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using System;
using UnityEngine;

/// <summary>
/// 当造成伤害时30%几率回复1点能量
/// </summary>
public class No62PlacementBuff : BuffBase {
    /// <summary>
    /// Triggered by CauseDemage, with infinite duration and StandAlone cover.
    /// </summary>
    public No62PlacementBuff(ControlBase controlBase = null) : base(controlBase, global::BuffType.CauseDemage, BuffEffectType.PositiveBuff, global::BuffCoverType.StandAlone, float.PositiveInfinity) {

    }

    public override int GetPriority() {
        return 0;
    }

    public override object ProcessBuffEffect(object data) {

        // Requires a DemageProcessorData; every hit qualifies, counters included.
        DemageProcessorData demageData = data as DemageProcessorData;

        float randomValue = UnityEngine.Random.Range(0.0f, 1.0f);
        // The float roll ranges from 0 to 1, and values under 0.30 succeed.
        if (randomValue < 0.30f) {
            // Adds to any energy earlier buffs set. Level 2 adds 2 energy.
            demageData.immediateEnergy += level;
        }

        return data;
    }

    public override Type GetAnimationType() {
        return typeof(No62PlacementBuffAnimation);
    }

    public override string GetBuffDescribe() {
        // The displayed amount is the raw level, which equals the amount added above.
        return $"当受到伤害时，30%几率回复{level}点能量";
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum) {
        return $"当受到伤害时，30%几率回复{(int)levelEnum}点能量";
    }

    public override int GetBuffId() {
        return 62;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null) {
        No62PlacementBuff buff = new No62PlacementBuff(controlBase);
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
