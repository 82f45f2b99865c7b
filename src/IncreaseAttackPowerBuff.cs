/*
 * Raises both physical and magic attack by one flat amount while active. Each call adds
 * increaseValue to the property record's attackFixValue and magicAttackFixValue. CreateBuff sets
 * restTime and increaseValue from an IncreaseAttackPowerValueObject.
 */
using UnityEngine;

public class IncreaseAttackPowerBuff : BuffBase
{
    private float increaseValue;

    public IncreaseAttackPowerBuff(ControlBase effecter = null) : base(
        effecter,
        BuffType.Continuous,
        BuffEffectType.PositiveBuff | BuffEffectType.IncraseAttackPower,
        BuffCoverType.StandAlone,
        float.PositiveInfinity
        ) { }

    private void SetIncreaseValue(float value)
    {
        increaseValue = value;
    }

    public override int GetPriority()
    {
        return 0;
    }

    public override object ProcessBuffEffect(object data)
    {

        // A record of any other type throws InvalidCastException here.
        PropertyProcessorData propertyProcessorData = ((PropertyProcessorData)data);

        // Each buff adds once per record it is given. For example, attackFixValue 10 with
        // increaseValue 4 becomes 14, magicAttackFixValue 6 becomes 10, and a second such buff
        // would add 4 more.
        propertyProcessorData.attackFixValue += increaseValue;
        propertyProcessorData.magicAttackFixValue += increaseValue;

        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(IncreaseAttackPowerBuffAnimation);
    }

    public override int GetBuffId()
    {
        return 9;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
    {
        IncreaseAttackPowerBuff increaseAttackPowerBuff = new IncreaseAttackPowerBuff(controlBase);
        IncreaseAttackPowerValueObject increase = (IncreaseAttackPowerValueObject)extraData;
        increaseAttackPowerBuff.SetBuffLevel(equipmentLevelEnum);
        increaseAttackPowerBuff.SetRestTime(increase.restTime);
        increaseAttackPowerBuff.SetIncreaseValue(increase.increaseValue);

        return increaseAttackPowerBuff;
    }
}
