/*
 * Damage-taking buff that heals the damaged unit by a share of any placement ultimate damage it
 * takes, without reducing that damage. The share is 1% per user level checkpoint, capped at 80%.
 * The data object is returned unchanged. The description overloads recompute the share and ignore
 * the equipment level.
 */
using UnityEngine;

/// <summary>
/// 先锋哥布林放buff
/// 将1%*数值的法术伤害转化为治疗
/// </summary>
public class No74PlacementBuff : BuffBase {
    private const float UPDATE_PER_LEVEL = 0.01f;
    private const float MAX = 0.8f;
    public No74PlacementBuff(ControlBase controlBase = null) : base(controlBase, BuffType.GetDemage, BuffEffectType.PositiveBuff, BuffCoverType.StandAlone, float.PositiveInfinity) {
    }

    public override int GetPriority() {
        return 0;
    }

    public override object ProcessBuffEffect(object data) {
        DemageProcessorData demageProcessorData = data as DemageProcessorData;
        if (demageProcessorData.skillId == (int)SkillIdEnum.UltimatePlacement) {
            float value = UPDATE_PER_LEVEL * Singleton<UserManager>.Instance.GetUserLevelCheckPoint();
            // For example, checkpoint 25 gives 0.25, so 400 incoming ultimate damage heals 100.
            // From checkpoint 80 on, the share stays at 0.8.
            value = Mathf.Min(value, MAX);
            float cureValue = demageProcessorData.demage * value;
            // The heal targets effecter, with 0 as the third argument; demage itself is left as it
            // was.
            CureUtil.TakeCure(demageProcessorData.effecter, cureValue, 0);
        }

        return data;
    }

    public override System.Type GetAnimationType() {
        return typeof(No74PlacementBuffAnimation);
    }

    public override string GetBuffDescribe() {
        float value = UPDATE_PER_LEVEL * Singleton<UserManager>.Instance.GetUserLevelCheckPoint();
        value = Mathf.Min(value, MAX);
        return string.Format("将{0}%魔法伤害并转化为治疗量", (value * 100).ToString("0.#"));
    }
    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum) {
        float value = UPDATE_PER_LEVEL * Singleton<UserManager>.Instance.GetUserLevelCheckPoint();
        value = Mathf.Min(value, MAX);
        return string.Format("将{0}%魔法伤害并转化为治疗量", (value * 100).ToString("0.#"));
    }
    public override int GetBuffId() {
        return 74;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null) {
        No74PlacementBuff buff = new No74PlacementBuff(controlBase);
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
