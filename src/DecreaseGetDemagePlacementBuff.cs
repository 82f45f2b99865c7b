/*
 * Positive buff that raises its owner's damage reduction. Each call adds decreaseGetDemage to the
 * property record's demageReduce. CreateBuff sets restTime and the amount from a
 * DecreaseGetDemageValueObject's decreaseGetDemageValue.
 */
using System;
using UnityEngine;

public class DecreaseGetDemagePlacementBuff : BuffBase
{
    private float decreaseGetDemage;

    public DecreaseGetDemagePlacementBuff(ControlBase effecter = null) : base(
        effecter,
        BuffType.Continuous,
        BuffEffectType.PositiveBuff | BuffEffectType.DecreaseGetDemage,
        BuffCoverType.StandAlone,
        float.PositiveInfinity
        ) { }


    private void SetDecreaseGetDemage(float value)
    {
        decreaseGetDemage = value;
    }

    /// <summary>
    /// The effect is additive, so two such buffs of 0.1 each leave demageReduce 0.2 higher. How
    /// demageReduce turns into less damage is decided wherever the record is read, and a record of
    /// another type throws at the cast.
    /// </summary>
    public override object ProcessBuffEffect(object data)
    {
        ((PropertyProcessorData)data).demageReduce += decreaseGetDemage;

        return data;
    }

    public override Type GetAnimationType()
    {
        return typeof(DecreaseGetDemageBuffAnimation);
    }

    public override int GetPriority()
    {
        return 0;
    }

    public override int GetBuffId()
    {
        return 11;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
    {

        DecreaseGetDemagePlacementBuff decreaseGetDemagePlacementBuff = new DecreaseGetDemagePlacementBuff(controlBase);
        DecreaseGetDemageValueObject decrease = (DecreaseGetDemageValueObject)extraData;
        decreaseGetDemagePlacementBuff.SetBuffLevel(equipmentLevelEnum);
        decreaseGetDemagePlacementBuff.SetRestTime(decrease.restTime);
        decreaseGetDemagePlacementBuff.SetDecreaseGetDemage(decrease.decreaseGetDemageValue);

        return decreaseGetDemagePlacementBuff;
    }
}
