/*
 * Damage-over-time debuff. Each call adds the frame's Time.deltaTime to a timer. Once the timer
 * passes BURN_TIME, it resets and deals burnValue to the owner on behalf of the stored caster.
 * CreateBuff fills burnValue, restTime, skillId and caster from a BurnValueObject, which is how
 * AttackBurnBuff creates it.
 */
using UnityEngine;

public class BurnBuff : BuffBase
{
    private const float BURN_TIME = 1f;
    private float timer;
    private float burnValue;
    private int skillId;
    private ControlBase caster;

    public BurnBuff(ControlBase effecter = null) : base(
        effecter,
        BuffType.Continuous,
        BuffEffectType.Debuff | BuffEffectType.Burn,
        BuffCoverType.StandAlone,
        float.PositiveInfinity
        ) { }

    private void SetBurnValue(float value)
    {
        burnValue = value;
    }

    private void SetSkillId(int skillId)
    {
        this.skillId = skillId;
    }

    private void SetCaster(ControlBase controlBase)
    {
        caster = controlBase;
    }

    public override int GetPriority()
    {
        return 0;
    }

    public override object ProcessBuffEffect(object data)
    {

        timer += Time.deltaTime;
        if (timer > BURN_TIME)
        {
            // Resetting to 0 rather than subtracting drops the overshoot. For example, a frame
            // that takes the timer from 0.9 to 1.2 loses the extra 0.2 s, so ticks come a little
            // more than a second apart.
            timer = 0;

            // demage 
            DemageUtil.TakeDemage(controlBase, caster, burnValue, skillId, false);
        }
        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(BurnBuffAnimation);
    }

    public override int GetBuffId()
    {
        return 8;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
    {
        BurnBuff burnBuff = new BurnBuff(controlBase);
        BurnValueObject burn = (BurnValueObject)extraData;
        burnBuff.SetBuffLevel(equipmentLevelEnum);
        burnBuff.SetBurnValue(burn.burnValue);
        burnBuff.SetRestTime(burn.restTime);
        burnBuff.SetSkillId((burn.skillId));
        burnBuff.SetCaster(burn.caster);

        return burnBuff;
    }
}
