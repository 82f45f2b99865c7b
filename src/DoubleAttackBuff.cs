/*
 * Gives its owner a chance to land a second hit whenever it deals damage. On a roll under prob it
 * replays the same damage amount from the attacker to the same target, with an assassinate effect
 * on the target. It passes true as the last TakeDemage argument, as the counter buffs do.
 * CreateBuff copies restTime and prob from a DoubleAttackValueObject.
 */
using UnityEngine;

public class DoubleAttackBuff : BuffBase
{
    private float prob;

    public DoubleAttackBuff(ControlBase effecter = null) : base(
        effecter,
        BuffType.CauseDemage,
        BuffEffectType.PositiveBuff | BuffEffectType.DoubleAttack,
        BuffCoverType.StandAlone,
        float.PositiveInfinity
        ) { }

    private void SetProb(float value)
    {
        prob = value;
    }
    
    public override int GetPriority()
    {
        return 0;
    }

    public override object ProcessBuffEffect(object data)
    {
        DemageProcessorData demageData = (DemageProcessorData)data;

        if (UnityEngine.Random.Range(0f, 1f) < prob)
        {
            Debug.Log("攻击触发连击");
            // The amount is read as the record stands when this buff runs, so any change already
            // made to demage is copied into the extra hit. With prob 0.3, roughly three hits in
            // ten are doubled.
            float demageValue = demageData.demage;

            // 添加特效
            EffectUtils.TakeEffect(demageData.effecter, "SkillEffect/V2/Assassinate", ControlSkeletonEnum.Body);
            DemageUtil.TakeDemage(demageData.effecter, demageData.caster, demageValue, demageData.skillId, true);
        }

        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(NoneBuffAnimation);
    }

    public override int GetBuffId()
    {
        return 13;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
    {
        DoubleAttackBuff doubleAttackBuff = new DoubleAttackBuff(controlBase);
        DoubleAttackValueObject doubleAttack = (DoubleAttackValueObject)extraData;
        doubleAttackBuff.SetBuffLevel(equipmentLevelEnum);
        doubleAttackBuff.SetRestTime(doubleAttack.restTime);
        doubleAttackBuff.SetProb(doubleAttack.prob);

        return doubleAttackBuff;
    }

    public override string GetBuffDescribe()
    {
        return "攻击有概率触发连击";
    }
}
