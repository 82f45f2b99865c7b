/*
 * Attack-speed version of the half-health placement buffs. While hp divided by maxHp is above 0.5,
 * each call on a property record adds 0.01 per level to attackSpeedPercentage. The two
 * GetBuffDescribe overloads format the same number as a percentage, one from the buff's own level
 * and one from a given EquipmentLevelEnum. CreateBuff sets only the level.
 */
using UnityEngine;

public class No02PlacementBuff : BuffBase
{

    public No02PlacementBuff(ControlBase controlBase = null) : base(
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

        // The check is a strict ">", so at exactly half health the bonus is off.
        if (propertyProcessorData.hp / propertyProcessorData.maxHp > .5)
        {
            // For example, level 2 adds 0.02 here, and the text reads 2%.
            propertyProcessorData.attackSpeedPercentage += 0.01f * level;
        }

        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(No02PlacementBuffAnimation);
    }


    public override string GetBuffDescribe()
    {
        return string.Format("当血量高于50%时, 增加{0}%的攻速", (level * 1f));
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
    {
        return string.Format("当血量高于50%时, 增加{0}%的攻速", ((int)levelEnum * 1f));
    }

    public override int GetBuffId()
    {
        return 2;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
    {
        No02PlacementBuff no02PlacementBuff = new No02PlacementBuff(controlBase);
        no02PlacementBuff.SetBuffLevel(equipmentLevelEnum);

        return no02PlacementBuff;
    }
}
