/*
 * Gives its owner a chance to strike back at whoever damaged it. As a GetDemage buff it gets the
 * incoming damage record. When the hit is not already a counter and a roll under prob succeeds, it
 * plays a leap effect on the attacker and deals counterValue to it from the owner, tagged as a
 * counter with the original skill id. CreateBuff copies counterValue, restTime and prob from a
 * CounterWhenGetDemageValueObject.
 */
using UnityEngine;

/// <summary>
/// Buff id 18. When its owner is hit it may counterattack; like buff 2 it does not answer a
/// counter hit.
/// </summary>
public class CounterWhenGetDemageBuff : BuffBase
{
    private float prob;
    private float counterValue;

    public CounterWhenGetDemageBuff(ControlBase effecter = null) : base(
        effecter,
        BuffType.GetDemage,
        BuffEffectType.PositiveBuff | BuffEffectType.CounterAttack,
        BuffCoverType.StandAlone,
        float.PositiveInfinity
        ) { }

    private void SetCounterValue(float value)
    {
        counterValue = value;
    }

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
        DemageProcessorData processorData = (DemageProcessorData)data;

        // Counter hits are not answered, so two units holding counter buffs can't bounce damage
        // back and forth.
        if (!processorData.isCounter && UnityEngine.Random.Range(0f, 1f) < prob)
        {

            Debug.Log("受到攻击反击伤害");
            // caster = damgae, controlBase = recvie demage
            ControlBase caster = processorData.caster;
            int skillId = processorData.skillId;

            EffectUtils.TakeEffect(caster, "SkillEffect/V2/LeapAttack", ControlSkeletonEnum.Body);
            // counterValue is a fixed amount, so a 5-damage hit and a 500-damage hit both return
            // the same counterValue.
            DemageUtil.TakeDemage(caster, controlBase, counterValue, skillId, true);
        }

        // This buff leaves the record's damage value untouched.
        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(NoneBuffAnimation);
    }

    public override int GetBuffId()
    {
        return 18;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
    {
        CounterWhenGetDemageBuff counterWhenGetDemageBuff = new CounterWhenGetDemageBuff(controlBase);
        // The cast throws if extraData is null or of another type.
        CounterWhenGetDemageValueObject counterAttack = (CounterWhenGetDemageValueObject)extraData;
        counterWhenGetDemageBuff.SetBuffLevel(equipmentLevelEnum);
        counterWhenGetDemageBuff.SetCounterValue(counterAttack.counterValue);
        counterWhenGetDemageBuff.SetRestTime(counterAttack.restTime);
        counterWhenGetDemageBuff.SetProb(counterAttack.prob);

        return counterWhenGetDemageBuff;
    }

    public override string GetBuffDescribe()
    {
        return "受到攻击有概率反击伤害";
    }
}
