/*
 * Answers every hit its owner takes with a fixed counter hit. As a GetDemage buff it receives the
 * incoming damage record. Unless that hit is itself a counter, it deals the stored demage back to
 * the attacker, reusing the incoming skill id and flagging the hit as a counter. CreateBuff reads
 * restTime and the counterAttack amount from a CounterAttackValueObject.
 */
using UnityEngine;

public class CounterAttackPlacementBuff : BuffBase
{

    private float demage;

    public CounterAttackPlacementBuff(ControlBase effecter = null) : base(
        effecter,
        BuffType.GetDemage,
        BuffEffectType.PositiveBuff | BuffEffectType.CounterAttack,
        BuffCoverType.StandAlone,
        float.PositiveInfinity
        ) { }

    private void SetDemage(float demage)
    {
        this.demage = demage;
    }

    public override int GetPriority()
    {
        return 100;
    }
    public override object ProcessBuffEffect(object data)
    {

        DemageProcessorData damgeProcessor = (DemageProcessorData)data;

        // Skipping counter hits stops two counter holders from trading hits without end. There is
        // no random roll here, so each non-counter hit triggers exactly one counter of the same
        // fixed size, whatever the incoming damage.
        if (!damgeProcessor.isCounter)
        {

            ControlBase caster =
                damgeProcessor.caster;

            float demage = this.demage;

            int skillId = damgeProcessor.skillId;

            DemageUtil.TakeDemage(caster, controlBase, demage, skillId, true);
        }

        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(CounterAttackBuffAnimation);
    }

    public override int GetBuffId()
    {
        return 2;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
    {
        CounterAttackPlacementBuff counterAttackPlacementBuff = new CounterAttackPlacementBuff(controlBase);
        CounterAttackValueObject counterAttack = (CounterAttackValueObject)extraData;
        counterAttackPlacementBuff.SetBuffLevel(equipmentLevelEnum);
        counterAttackPlacementBuff.SetRestTime(counterAttack.restTime);
        counterAttackPlacementBuff.SetDemage(counterAttack.counterAttack);

        return counterAttackPlacementBuff;
    }
}
