/*
 * Heal-over-time buff. Each call adds Time.deltaTime to a timer, and when it passes CURE_TIME the
 * timer resets and the owner is healed by cureValue through CureUtil. CreateBuff reads restTime
 * and cureValue from a ContinueCureValueObject.
 */
using UnityEngine;

public class ContinueCureBuff : BuffBase
{
    private const float CURE_TIME = 1f;
    private float timer;
    private float cureValue;

    public ContinueCureBuff(ControlBase effecter = null) : base(
        effecter,
        BuffType.Continuous,
        BuffEffectType.PositiveBuff | BuffEffectType.ContinueCure,
        BuffCoverType.StandAlone,
        float.PositiveInfinity
        ) { }

    private void SetCureValue(float value)
    {
        cureValue = value;
    }

    public override int GetPriority()
    {
        return 0;
    }

    public override object ProcessBuffEffect(object data)
    {

        timer += Time.deltaTime;
        if (timer > CURE_TIME)
        {
            // Overshoot past one second is discarded, so a frame taking the timer from 0.9 to 1.3
            // starts the next interval at 0, not 0.3.
            timer = 0;

            CureUtil.TakeCure(controlBase, cureValue);
        }
        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(ContinueCureBuffAnimation);
    }

    public override int GetBuffId()
    {
        return 7;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
    {
        ContinueCureBuff continueCureBuff = new ContinueCureBuff(controlBase);
        // A null or wrongly typed extraData throws at this cast.
        ContinueCureValueObject continueCure = (ContinueCureValueObject)extraData;
        continueCureBuff.SetBuffLevel(equipmentLevelEnum);
        continueCureBuff.SetRestTime(continueCure.restTime);
        continueCureBuff.SetCureValue(continueCure.cureValue);

        return continueCureBuff;
    }
}
