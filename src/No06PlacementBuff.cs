/*
 * Raises flee while its owner is above half health. Each call on a property record adds 0.01 per
 * level to fleePercentage when hp over maxHp exceeds 0.5. Both GetBuffDescribe overloads print
 * level times 1 as the percent. CreateBuff sets only the level and leaves extraData unused.
 */
using UnityEngine;

public class No06PlacementBuff : BuffBase
{

    public No06PlacementBuff(ControlBase controlBase = null) : base(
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
        // The as operator gives null for any other record type, so the hp check below would throw.
        PropertyProcessorData propertyProcessorData =
            data as PropertyProcessorData;

        // Exactly 50% health does not qualify.
        if (propertyProcessorData.hp / propertyProcessorData.maxHp > .5)
        {
            // Level 1 adds 0.01, which the description shows as 1%; each call adds it again to the
            // record it receives.
            propertyProcessorData.fleePercentage += 0.01f * level;
        }

        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(No06PlacementBuffAnimation);
    }

    public override string GetBuffDescribe()
    {
        return string.Format("当血量高于50%时, 增加{0}%的灵巧", (level * 1f));
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
    {
        return string.Format("当血量高于50%时, 增加{0}%的灵巧", ((int)levelEnum * 1f));
    }

    public override int GetBuffId()
    {
        return 6;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
    {
        No06PlacementBuff no06PlacementBuff = new No06PlacementBuff(controlBase);
        no06PlacementBuff.SetBuffLevel(equipmentLevelEnum);

        return no06PlacementBuff;
    }
}
