/*
 * Debuff that lowers both physical and magic attack by the same flat amount. Each call subtracts
 * decreaseValue from the property record's attackFixValue and magicAttackFixValue. CreateBuff sets
 * restTime and decreaseValue from a DecreaseAttackPowerValueObject.
 */
using UnityEngine;

public class DecreaseAttackPowerBuff : BuffBase
{
    private float decreaseValue;

    public DecreaseAttackPowerBuff(ControlBase effecter = null) : base(
        effecter,
        BuffType.Continuous,
        BuffEffectType.Debuff | BuffEffectType.DecreaseAttackPower,
        BuffCoverType.StandAlone,
        float.PositiveInfinity
        ) { }

    private void SetDecreseValue(float value)
    {
        decreaseValue = value;
    }

    public override int GetPriority()
    {
        return 0;
    }

    public override object ProcessBuffEffect(object data)
    {

        // Casting directly means any record other than PropertyProcessorData throws
        // InvalidCastException.
        PropertyProcessorData propertyProcessorData = ((PropertyProcessorData)data);

        // Nothing here clamps the result: attackFixValue 2 with decreaseValue 3 becomes -1, and
        // two of these buffs subtract twice.
        propertyProcessorData.attackFixValue -= decreaseValue;
        propertyProcessorData.magicAttackFixValue -= decreaseValue;

        return data;

    }

    public override System.Type GetAnimationType()
    {
        return typeof(DecreaseAttackPowerBuffAnimation);
    }

    public override int GetBuffId()
    {
        return 10;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
    {
        DecreaseAttackPowerBuff decreaseAttackPower = new DecreaseAttackPowerBuff(controlBase);
        DecreaseAttackPowerValueObject decrease = (DecreaseAttackPowerValueObject)extraData;
        decreaseAttackPower.SetBuffLevel(equipmentLevelEnum);
        decreaseAttackPower.SetRestTime(decrease.restTime);
        decreaseAttackPower.SetDecreseValue(decrease.decreaseValue);

        return decreaseAttackPower;
    }
}
