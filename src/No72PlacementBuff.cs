/*
 * Damage-taking buff that cuts incoming damage from the placement ultimate skill by 3% per user
 * level checkpoint, capped at 99%; it never expires. ProcessBuffEffect scales demage on the same
 * DemageProcessorData and returns that object. Damage from other skill ids passes through
 * unchanged. Both description overloads recompute the same percentage and ignore the equipment
 * level passed in.
 */
using UnityEngine;

/// <summary>
/// 先锋哥布林放buff
/// 免疫3%*数值的魔法伤害
/// </summary>
public class No72PlacementBuff : BuffBase {
    public No72PlacementBuff(ControlBase controlBase = null) : base(controlBase, BuffType.GetDemage, BuffEffectType.PositiveBuff, BuffCoverType.StandAlone, float.PositiveInfinity) {
    }

    public override int GetPriority() {
        return 0;
    }

    public override object ProcessBuffEffect(object data) {
        DemageProcessorData demageProcessorData = data as DemageProcessorData;
        float value = 0.03f * Singleton<UserManager>.Instance.GetUserLevelCheckPoint();
        // The cap always leaves at least 1% of the damage. For example, checkpoint 40 gives 1.2,
        // which is clamped to 0.99, so 100 damage becomes 1.
        value = Mathf.Min(value, 0.99f);
        if (demageProcessorData.skillId == (int)SkillIdEnum.UltimatePlacement) {
            demageProcessorData.demage = demageProcessorData.demage * (1 - value);
        }

        return data;
    }

    public override System.Type GetAnimationType() {
        return typeof(No72PlacementBuffAnimation);
    }

    public override string GetBuffDescribe() {
        float value = 0.03f * Singleton<UserManager>.Instance.GetUserLevelCheckPoint();
        value = Mathf.Min(value, 0.99f);
        return string.Format("免疫{0}%魔法伤害", (value * 100).ToString("0.#"));
    }
    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum) {
        float value = 0.03f * Singleton<UserManager>.Instance.GetUserLevelCheckPoint();
        value = Mathf.Min(value, 0.99f);
        return string.Format("免疫{0}%魔法伤害", (value * 100).ToString("0.#"));
    }
    public override int GetBuffId() {
        return 72;
    }

    /// <summary>
    /// Each call builds a fresh instance bound to controlBase, so the prototype held by a manager
    /// is not shared between units.
    /// </summary>
    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null) {
        No72PlacementBuff buff = new No72PlacementBuff(controlBase);
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
