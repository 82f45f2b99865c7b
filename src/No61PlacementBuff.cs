/*
 * Triggered when the owner deals damage. With roughly a 30% chance, it raises the damage data's
 * immediateHpPercentaage by 0.001 per level, and this value travels on with the
 * DemageProcessorData for later processing.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using System;
using UnityEngine;

/// <summary>
/// 当造成伤害时30%几率回复0.1%血量
/// </summary>
public class No61PlacementBuff : BuffBase {
    /// <summary>
    /// CauseDemage trigger, so it fires on the owner's outgoing hits and persists indefinitely.
    /// </summary>
    public No61PlacementBuff(ControlBase controlBase = null) : base(controlBase, global::BuffType.CauseDemage, BuffEffectType.PositiveBuff, global::BuffCoverType.StandAlone, float.PositiveInfinity) {

    }

    public override int GetPriority() {
        return 0;
    }

    public override object ProcessBuffEffect(object data) {

        // data must be a DemageProcessorData. Counter hits are not filtered out here.
        DemageProcessorData demageData = data as DemageProcessorData;

        float randomValue = UnityEngine.Random.Range(0.0f, 1.0f);
        // Rolls below 0.30 succeed.
        if (randomValue < 0.30f) {
            // The field holds a fraction: level 3 adds 0.003, which the description shows as 0.3%.
            // It adds onto what other buffs put there.
            demageData.immediateHpPercentaage += 0.001f * level;
        }

        return data;
    }

    public override Type GetAnimationType() {
        return typeof(No61PlacementBuffAnimation);
    }

    public override string GetBuffDescribe() {
        // level × 0.1 as a percentage, matching 0.001 × level as a fraction.
        return $"当造成伤害时，30%几率回复{level * 0.1f}%血量";
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum) {
        return $"当造成伤害时，30%几率回复{(int)levelEnum * 0.1f}%血量";
    }

    public override int GetBuffId() {
        return 61;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null) {
        No61PlacementBuff buff = new No61PlacementBuff(controlBase);
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
