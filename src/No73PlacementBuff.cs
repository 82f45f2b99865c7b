/*
 * Damage-taking buff that diverts part of each incoming basic placement attack back as reflected
 * damage. The share is 1% per user level checkpoint, capped at 80%. ProcessBuffEffect subtracts
 * that share from demage and returns the same data object. Reflected hits carry isCounter set to
 * true, and this buff skips them, so two units that both hold it do not keep bouncing damage
 * between each other.
 */
using UnityEngine;

/// <summary>
/// 先锋哥布林放buff
/// 吸收1%*数值的普通攻击伤害,并把该伤害转化为法术伤害反弹
/// </summary>
public class No73PlacementBuff : BuffBase {
    /// <summary>
    /// Fraction of damage diverted per user level checkpoint.
    /// </summary>
    private const float UPDATE_PER_LEVEL = 0.01f;
    /// <summary>
    /// Upper bound on the diverted fraction, so at least 20% of each hit still lands.
    /// </summary>
    private const float MAX = 0.8f;
    public No73PlacementBuff(ControlBase controlBase = null) : base(controlBase, BuffType.GetDemage, BuffEffectType.PositiveBuff, BuffCoverType.StandAlone, float.PositiveInfinity) {
    }

    public override int GetPriority() {
        return 0;
    }

    public override object ProcessBuffEffect(object data) {
        DemageProcessorData demageProcessorData = data as DemageProcessorData;
        if (demageProcessorData.skillId == (int)SkillIdEnum.PlacementAttack && !demageProcessorData.isCounter) {
            float value = UPDATE_PER_LEVEL * Singleton<UserManager>.Instance.GetUserLevelCheckPoint();
            value = Mathf.Min(value, MAX);
            // For example, checkpoint 30 gives 0.3, so 200 damage sends 60 back and leaves 140.
            float counterValue = demageProcessorData.demage * value;
            demageProcessorData.demage -= counterValue;
            // The absorbed damage is reflected back to the caster under skill id 24 and flagged as a
            // counter, and the incoming damage is reduced by the same amount.
            DemageUtil.TakeDemage(demageProcessorData.caster, demageProcessorData.effecter, counterValue, (int)SkillIdEnum.PlacementAttack, true);
        }

        return data;
    }

    public override System.Type GetAnimationType() {
        return typeof(No73PlacementBuffAnimation);
    }

    public override string GetBuffDescribe() {
        float value = UPDATE_PER_LEVEL * Singleton<UserManager>.Instance.GetUserLevelCheckPoint();
        value = Mathf.Min(value, MAX);
        return string.Format("吸收{0}%普通攻击伤害并反弹", (value * 100).ToString("0.#"));
    }
    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum) {
        float value = UPDATE_PER_LEVEL * Singleton<UserManager>.Instance.GetUserLevelCheckPoint();
        value = Mathf.Min(value, MAX);
        return string.Format("吸收{0}%普通攻击伤害并反弹", (value * 100).ToString("0.#"));
    }
    public override int GetBuffId() {
        return 73;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null) {
        No73PlacementBuff buff = new No73PlacementBuff(controlBase);
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
