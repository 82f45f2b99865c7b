/*
 * Grants a temporary effect on outgoing hits: each hit rolls once, and below 0.30 buff 18 from the
 * PlacementBuffManager singleton is built at this buff's level and applied to the owner. The
 * damage data is returned unchanged.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using System;
using UnityEngine;

/// <summary>
/// 当造成伤害时30%几率回复0.05%血量，持续2秒
/// </summary>
public class No66PlacementBuff : BuffBase {
    /// <summary>
    /// Registered as CauseDemage with infinite duration and StandAlone cover.
    /// </summary>
    public No66PlacementBuff(ControlBase controlBase = null) : base(controlBase, BuffType.CauseDemage, BuffEffectType.PositiveBuff, BuffCoverType.StandAlone, float.PositiveInfinity) {

    }

    public override int GetPriority() {
        return 0;
    }

    public override object ProcessBuffEffect(object data) {

        float randomValue = UnityEngine.Random.Range(0.0f, 1.0f);
        // No data inspection takes place; every hit rolls, with about a 30% chance.
        if (randomValue < 0.30f) {
            // Template 18 is used only by this buff among these files.
            IBuff buff = Singleton<PlacementBuffManager>.Instance.GetBuff(18);
            // The runtime buff uses this buff's level.
            IBuff runtimeBuff = buff.CreateBuff(controlBase, (EquipmentLevelEnum)level);
            BuffUtil.TakeBuff(controlBase, runtimeBuff);
        }
        return data;
    }

    public override Type GetAnimationType() {
        return typeof(No66PlacementBuffAnimation);
    }

    public override string GetBuffDescribe() {
        // level × 0.05: level 2 shows 0.1%.
        return $"当受到伤害时，30%几率回复{level * 0.05f}%血量，持续2秒";
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum) {
        return $"当受到伤害时，30%几率回复{(int)levelEnum * 0.05f}%血量，持续2秒";
    }

    public override int GetBuffId() {
        return 66;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null) {
        No66PlacementBuff buff = new No66PlacementBuff(controlBase);
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
