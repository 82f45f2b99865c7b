/*
 * Debuff that makes its owner take more damage. Each call adds increaseGetDemage to the property
 * record's getDemageIncrease. CreateBuff sets restTime and the amount from an
 * IncreaseGetDemageValueObject's increaseGetDemageValue.
 */
using System;
using UnityEngine;

public class IncreaseGetDemagePlacementBuff : BuffBase
{
    private float increaseGetDemage;

    public IncreaseGetDemagePlacementBuff(ControlBase effecter = null) : base(
        effecter,
        BuffType.Continuous,
        BuffEffectType.Debuff | BuffEffectType.AddGetDemage,
        BuffCoverType.StandAlone,
        float.PositiveInfinity
        ) { }

    private void SetIncreaseGetDemage(float value)
    {
        increaseGetDemage = value;
    }

    /// <summary>
    /// Amounts add up across buffs, so two of 0.15 raise getDemageIncrease by 0.3. How that field
    /// changes damage is decided where the record is read, and passing any other record type throws
    /// at the cast.
    /// </summary>
    public override object ProcessBuffEffect(object data)
    {
        ((PropertyProcessorData)data).getDemageIncrease += increaseGetDemage;

        return data;
    }

    public override Type GetAnimationType()
    {
        return typeof(IncreaseGetDemageBuffAnimation);
    }

    public override int GetPriority()
    {
        return 0;
    }

    public override int GetBuffId()
    {
        return 12;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
    {

        IncreaseGetDemagePlacementBuff increaseGetDemagePlacementBuff = new IncreaseGetDemagePlacementBuff(controlBase);
        IncreaseGetDemageValueObject increase = (IncreaseGetDemageValueObject)extraData;
        increaseGetDemagePlacementBuff.SetBuffLevel(equipmentLevelEnum);
        increaseGetDemagePlacementBuff.SetRestTime(increase.restTime);
        increaseGetDemagePlacementBuff.SetIncreaseGetDemage(increase.increaseGetDemageValue);

        return increaseGetDemagePlacementBuff;
    }
}
