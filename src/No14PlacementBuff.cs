/*
 * Grants a permanent, stand-alone positive buff that raises criticalPercentage only while the
 * owner's hp ratio is below half. It touches the same stat as No07PlacementBuff under the opposite
 * condition. At exactly half, neither buff adds anything.
 */
using UnityEngine;

public class No14PlacementBuff : BuffBase
{
    public No14PlacementBuff(ControlBase controlBase = null) : base(
        controlBase,
        BuffType.Continuous,
        BuffEffectType.PositiveBuff,
        BuffCoverType.StandAlone,
        float.PositiveInfinity)
    {
    }

    public override int GetPriority()
    {
        return 0;
    }


    public override object ProcessBuffEffect(object data)
    {
        var processData = data as PropertyProcessorData;
        // Strictly below half, so an owner at exactly 50% gets no bonus from this buff.
        if (processData.hp / processData.maxHp < 0.5f)
        {
            // The bonus is 0.01 per level. Level 2 adds 0.02, printed as 2% by the description.
            processData.criticalPercentage += 0.01f * level;
        }

        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(No14PlacementBuffAnimation);
    }

    public override string GetBuffDescribe()
    {
        return string.Format("当血量低于50%时, 增加{0}%的洞悉", level * 1f);
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
    {
        return string.Format("当血量低于50%时, 增加{0}%的洞悉", (int)levelEnum * 1f);
    }

    public override int GetBuffId()
    {
        return 14;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum,
        object extraData = null)
    {
        // Each call creates a new instance bound to the given control, with its level set from the
        // equipment level.
        No14PlacementBuff buff = new No14PlacementBuff(controlBase);
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
