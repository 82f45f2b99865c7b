/*
 * Level-scaled attack bonus that applies only above half health. Each call on a property record
 * checks hp against maxHp; when the ratio exceeds 0.5, it adds 0.01 per level to attackPercentage.
 * The descriptions show the same figure as a whole percentage. CreateBuff sets only the level and
 * ignores extraData.
 */
using UnityEngine;

public class No01PlacementBuff : BuffBase
{

    public No01PlacementBuff(ControlBase controlBase = null) : base(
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

        // The as operator yields null for other record types, so the hp read below would then
        // throw NullReferenceException.
        PropertyProcessorData propertyProcessorData =
            data as PropertyProcessorData;

        // A maxHp of 0 gives NaN or infinity, and the test then fails or passes.
        if (propertyProcessorData.hp / propertyProcessorData.maxHp > .5)
        {
            // Level 3 adds 0.03, which the description shows as 3%.
            propertyProcessorData.attackPercentage += 0.01f * level;
        }

        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(No01PlacementBuffAnimation);
    }

    public override string GetBuffDescribe()
    {
        return string.Format("当血量高于50%时, 增加{0}%的攻击力", (level * 1f));
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
    {
        return string.Format("当血量高于50%时, 增加{0}%的攻击力", ((int)levelEnum * 1f));
    }

    public override int GetBuffId()
    {
        return 1;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
    {
        No01PlacementBuff no01PlacementBuff = new No01PlacementBuff(controlBase);
        no01PlacementBuff.SetBuffLevel(equipmentLevelEnum);

        return no01PlacementBuff;
    }


}
