/*
 * On each non-counter hit taken, it rolls once, and on a roll below 0.30 it grants the owner buff
 * 21 from the PlacementBuffManager singleton, created at the same level as this buff. Only the
 * owner's buffs change; the damage data is returned as it came in.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using System;
using UnityEngine;

/// <summary>
/// 当受到伤害时30%几率增加0.5%洞悉，持续2秒
/// </summary>
public class No53PlacementBuff : BuffBase {
    /// <summary>
    /// Hooked to GetDemage with infinite duration and StandAlone cover, so it remains for as long
    /// as it is attached.
    /// </summary>
    public No53PlacementBuff(ControlBase controlBase = null) : base(controlBase, global::BuffType.GetDemage, BuffEffectType.PositiveBuff, global::BuffCoverType.StandAlone, float.PositiveInfinity) {

    }

    public override int GetPriority() {
        return 0;
    }

    public override object ProcessBuffEffect(object data) {

        DemageProcessorData demageData = data as DemageProcessorData;
        // Requires a DemageProcessorData. A counter hit never triggers the roll.
        if (!demageData.isCounter) {
            float randomValue = UnityEngine.Random.Range(0.0f, 1.0f);
            // A roll in the range from 0 to just under 0.30 succeeds, about a 30% chance.
            if (randomValue < 0.30f) {
                IBuff buff = Singleton<PlacementBuffManager>.Instance.GetBuff(21);
                // Level is passed as EquipmentLevelEnum, so the granted effect scales with this
                // buff's level.
                IBuff runtimeBuff = buff.CreateBuff(controlBase, (EquipmentLevelEnum)level);
                BuffUtil.TakeBuff(controlBase, runtimeBuff);
            }
        }

        return data;
    }

    public override Type GetAnimationType() {
        return typeof(No53PlacementBuffAnimation);
    }

    public override string GetBuffDescribe() {
        // level × 0.5: level 4 shows 2%.
        return $"当受到伤害时，30%几率增加{level * 0.5f}%洞悉，持续2秒";
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum) {
        return $"当受到伤害时，30%几率增加{(int)levelEnum * 0.5f}%洞悉，持续2秒";
    }

    public override int GetBuffId() {
        return 53;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null) {
        No53PlacementBuff buff = new No53PlacementBuff(controlBase);
        // A new instance per owner carries that owner's level.
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
