/*
 * Magic-attack version of the half-health placement buffs. Each call on a property record adds
 * 0.01 per level to magicAttackPercentage when hp divided by maxHp exceeds 0.5. The description
 * overloads show level times 1 as the percent, from the buff's level or a supplied
 * EquipmentLevelEnum. CreateBuff sets only the level.
 */
using UnityEngine;

public class No05PlacementBuff : BuffBase
{

    public No05PlacementBuff(ControlBase controlBase = null) : base(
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
        // A record that is not PropertyProcessorData becomes null through as, and the hp read then
        // throws.
        PropertyProcessorData propertyProcessorData =
            data as PropertyProcessorData;

        // Exactly half health does not qualify.
        if (propertyProcessorData.hp / propertyProcessorData.maxHp > .5)
        {
            // Level 5 adds 0.05, which the description shows as 5%.
            propertyProcessorData.magicAttackPercentage += 0.01f * level;
        }

        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(No05PlacementBuffAnimation);
    }


    public override string GetBuffDescribe()
    {
        return string.Format("当血量高于50%时, 增加{0}%的魔法攻击力", (level * 1f));
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
    {
        return string.Format("当血量高于50%时, 增加{0}%的魔法攻击力", ((int)levelEnum * 1f));
    }

    public override int GetBuffId()
    {
        return 5;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
    {
        No05PlacementBuff no05PlacementBuff = new No05PlacementBuff(controlBase);
        no05PlacementBuff.SetBuffLevel(equipmentLevelEnum);

        return no05PlacementBuff;
    }
}
