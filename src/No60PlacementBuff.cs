/*
 * Rolls on every heal the owner receives. Below 0.30, it applies buff 21 from the
 * PlacementBuffManager singleton to the owner at this buff's level, and it writes both the roll
 * value and any success to the Unity error log. The heal data is returned unchanged.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using System;
using UnityEngine;

/// <summary>
/// 当受到治疗时30%几率增加1.5%洞悉，持续2秒
/// </summary>
public class No60PlacementBuff : BuffBase {
    /// <summary>
    /// TakeCure trigger with infinite duration and StandAlone cover.
    /// </summary>
    public No60PlacementBuff(ControlBase controlBase = null) : base(controlBase, global::BuffType.TakeCure, BuffEffectType.PositiveBuff, global::BuffCoverType.StandAlone, float.PositiveInfinity) {

    }

    public override int GetPriority() {
        return 0;
    }

    public override object ProcessBuffEffect(object data) {

        float randomValue = UnityEngine.Random.Range(0.0f, 1.0f);
        // Every roll is logged before the threshold is checked, so each heal produces at least one
        // log line.
        Debug.LogError("TakeCureProcess:" + randomValue);
        // A roll from 0 to just under 0.30 succeeds.
        if (randomValue < 0.30f) {
            Debug.LogError("TakeCureProcess Success");
            // Same template id as the one buff 53 grants on incoming damage.
            IBuff buff = Singleton<PlacementBuffManager>.Instance.GetBuff(21);
            // The runtime copy carries this buff's level.
            IBuff runtimeBuff = buff.CreateBuff(controlBase, (EquipmentLevelEnum)level);
            BuffUtil.TakeBuff(controlBase, runtimeBuff);
        }

        return data;
    }

    public override Type GetAnimationType() {
        return typeof(No60PlacementBuffAnimation);
    }

    public override string GetBuffDescribe() {
        // level × 0.5: level 2 reads as 1%.
        return $"当受到治疗时，30%几率增加{level * 0.5f}%洞悉，持续2秒";
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum) {
        return $"当受到治疗时，30%几率增加{(int)levelEnum * 0.5f}%洞悉，持续2秒";
    }

    public override int GetBuffId() {
        return 60;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null) {
        No60PlacementBuff buff = new No60PlacementBuff(controlBase);
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
