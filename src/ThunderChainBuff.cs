/*
 * Skill-cast buff that rolls against prob when its owner casts the placement ultimate. On success
 * it plays a thunder effect on every opposing unit and deals demageValue to each, tagged with the
 * ultimate skill id and with isCounter set to false. CreateBuff takes all its parameters,
 * including the remaining time, from a ThunderChainValueObject passed as extraData.
 */
using UnityEngine;

public class ThunderChainBuff : BuffBase {
    private float prob;
    private float demageValue;

    public ThunderChainBuff(ControlBase effecter = null) : base(effecter, BuffType.CastSkill, BuffEffectType.PositiveBuff | BuffEffectType.ThunderChain,
        BuffCoverType.StandAlone, float.PositiveInfinity) {
    }

    private void SetDemageValue(float value) {
        demageValue = value;
    }

    private void SetProb(float value) {
        prob = value;
    }

    public override int GetPriority() {
        return 0;
    }

    public override object ProcessBuffEffect(object data) {
        CastSkillProcessorData castSkillProcessorData = (CastSkillProcessorData)data;
        // Unity's float Random.Range returns a value in [0, 1] with both ends included. So prob 0
        // never triggers, and prob 0.25 triggers on about one ultimate cast in four.
        if (castSkillProcessorData.skillId == (int)SkillIdEnum.UltimatePlacement && Random.Range(0.0f, 1.0f) < prob) {
            Debug.Log("释放法术触发闪电链");
            // Targets are whatever UnitManager reports as opposing the owner at this moment; with
            // an empty list, the effect does nothing.
            var units = SingletonMono<UnitManager>.Instance.GetAgainstUnit(controlBase);
            for (int i = 0; i < units.Count; i++) {
                var unit = units[i];
                EffectUtils.TakeEffect(unit, "SkillEffect/V2/Thunder",ControlSkeletonEnum.Body);
                DemageUtil.TakeDemage(unit, controlBase,demageValue, (int)SkillIdEnum.UltimatePlacement, false);
            }
        }
        return data;
    }

    public override System.Type GetAnimationType() {
        return typeof(NoneBuffAnimation);
    }

    public override int GetBuffId() {
        return 15;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum,
        object extraData = null) {
            ThunderChainBuff buff = new ThunderChainBuff(controlBase);
            // A direct cast: extraData must be a ThunderChainValueObject, and null throws on the
            // field reads that follow.
            ThunderChainValueObject thunderChainValueObject = (ThunderChainValueObject)extraData;
            buff.SetBuffLevel(equipmentLevelEnum);
            buff.SetDemageValue(thunderChainValueObject.demageValue);
            buff.SetRestTime(thunderChainValueObject.restTime);
            buff.SetProb(thunderChainValueObject.prob);
            return buff;
    }

    public override string GetBuffDescribe(){
        return "释放法术有概率释放闪电链";
    }
}

/// <summary>
/// Parameters for ThunderChainBuff: damage per target, trigger chance compared against a roll in
/// [0, 1], and remaining time.
/// </summary>
public class ThunderChainValueObject {
    public float demageValue;
    public float prob;
    public float restTime;
}
