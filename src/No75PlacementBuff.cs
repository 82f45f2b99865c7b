/*
 * Continuous, non-expiring buff that raises the attack and magic attack percentages in steps as
 * time builds up. Each ProcessBuffEffect call adds Time.deltaTime to timer, so the timer moves
 * only on frames where the buff is processed.
 */
using UnityEngine;

/// <summary>
/// 先锋哥布林放buff
/// 每10s攻击力和魔法攻击力提高10倍100%
/// </summary>
public class No75PlacementBuff : BuffBase {
    private float timer;
    public No75PlacementBuff(ControlBase controlBase = null) : base(controlBase, BuffType.Continuous, BuffEffectType.PositiveBuff, BuffCoverType.StandAlone, float.PositiveInfinity) {
    }

    public override int GetPriority() {
        return 0;
    }

    public override object ProcessBuffEffect(object data) {
        timer += Time.deltaTime;
        PropertyProcessorData propertyProcessorData = data as PropertyProcessorData;
        // This is the ceiling of timer/10. Up to 10 s, coe is 1 and both percentages become 10; up
        // to 20 s they become 20. The fields are assigned, which replaces any value set earlier on
        // the same data.
        int coe = Mathf.CeilToInt(timer / 10);
        propertyProcessorData.attackPercentage = 10 * coe;
        propertyProcessorData.magicAttackPercentage = 10 * coe;
        return data;
    }

    public override System.Type GetAnimationType() {
        return typeof(No75PlacementBuffAnimation);
    }

    public override string GetBuffDescribe() {
        return string.Format("攻击力和魔法攻击力提升10倍");
    }
    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum) {
        return string.Format("攻击力和魔法攻击力提升10倍");
    }
    public override int GetBuffId() {
        return 75;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null) {
        No75PlacementBuff buff = new No75PlacementBuff(controlBase);
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
