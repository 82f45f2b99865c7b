/*
 * Boosts energy recovery while its owner is above half health. Each call on a property record adds
 * 0.01 per level to energyRecoveryPercentage when hp over maxHp exceeds 0.5. The descriptions
 * print level times 1 as the percent, from either the buff's level or a passed EquipmentLevelEnum.
 * CreateBuff sets only the level and ignores extraData.
 */
using UnityEngine;

public class No03PlacementBuff : BuffBase
{
    public No03PlacementBuff(ControlBase controlBase = null) : base(
        controlBase,
        BuffType.Continuous,
        BuffEffectType.PositiveBuff,
        BuffCoverType.StandAlone,
        float.PositiveInfinity
        ) { }

    public override int GetPriority()
    {
        return 0;
    }

    public override object ProcessBuffEffect(object data)
    {
        PropertyProcessorData propertyProcessorData = data as PropertyProcessorData;

        // At exactly 50% health the bonus does not apply.
        if (propertyProcessorData.hp / propertyProcessorData.maxHp > .5)
        {
            // Level 4 adds 0.04 and is described as 4%. The addition repeats on every call, on
            // whatever record it is handed.
            propertyProcessorData.energyRecoveryPercentage += 0.01f * level;
        }
        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(No03PlacementBuffAnimation);
    }

    public override string GetBuffDescribe()
    {
        return string.Format("当血量高于50%时, 增加{0}%的能量恢复速度", (level * 1f));
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
    {
        return string.Format("当血量高于50%时, 增加{0}%的能量恢复速度", ((int)levelEnum * 1f));
    }

    public override int GetBuffId()
    {
        return 3;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
    {
        No03PlacementBuff no03PlacementBuff = new No03PlacementBuff(controlBase);
        no03PlacementBuff.SetBuffLevel(equipmentLevelEnum);

        return no03PlacementBuff;
    }
}
