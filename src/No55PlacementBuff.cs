/*
 * Fires on every heal the owner receives. One random roll decides whether buff 15 from the
 * PlacementBuffManager singleton is created at this buff's level and applied to the owner. The
 * heal data is returned unchanged.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using System;
using UnityEngine;

/// <summary>
/// 当受到治疗时30%几率增加1.5%攻击力，持续2秒
/// </summary>
public class No55PlacementBuff : BuffBase {
    /// <summary>
    /// TakeCure trigger, positive, StandAlone and never expiring.
    /// </summary>
    public No55PlacementBuff(ControlBase controlBase = null) : base(controlBase, global::BuffType.TakeCure, BuffEffectType.PositiveBuff, global::BuffCoverType.StandAlone, float.PositiveInfinity) {

    }

    public override int GetPriority() {
        return 0;
    }

    public override object ProcessBuffEffect(object data) {

        float randomValue = UnityEngine.Random.Range(0.0f, 1.0f);
        // The data is not inspected. Any heal event rolls, and values below 0.30 (about 30%)
        // succeed.
        if (randomValue < 0.30f) {
            // The template is fetched by id each time; CreateBuff then builds a separate runtime
            // instance.
            IBuff buff = Singleton<PlacementBuffManager>.Instance.GetBuff(15);
            // The runtime copy carries this buff's level cast to EquipmentLevelEnum.
            IBuff runtimeBuff = buff.CreateBuff(controlBase, (EquipmentLevelEnum)level);
            BuffUtil.TakeBuff(controlBase, runtimeBuff);
        }

        return data;
    }

    public override Type GetAnimationType() {
        return typeof(No55PlacementBuffAnimation);
    }

    public override string GetBuffDescribe() {
        // Shows level × 0.5, so level 3 reads as 1.5%.
        return $"当受到治疗时，30%几率增加{level * 0.5f}%攻击力，持续2秒";
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum) {
        return $"当受到治疗时，30%几率增加{(int)levelEnum * 0.5f}%攻击力，持续2秒";
    }

    public override int GetBuffId() {
        return 55;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null) {
        No55PlacementBuff buff = new No55PlacementBuff(controlBase);
        // SetBuffLevel stores the level that later rolls and descriptions use.
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
