/*
 * Grants a permanent, stand-alone positive buff that raises criticalPercentage while the owner's
 * hp-to-maxHp ratio is above half. ProcessBuffEffect adds to the PropertyProcessorData it receives
 * and returns that same object. CreateBuff makes per-owner copies at a given equipment level.
 */
using UnityEngine;

public class No07PlacementBuff : BuffBase
{
    public No07PlacementBuff(ControlBase controlBase = null) : base(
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
        // Strictly above half: at exactly 50% no bonus applies.
        if (processData.hp / processData.maxHp > 0.5f)
        {
            // The bonus is 0.01 per level. Level 3 adds 0.03, and GetBuffDescribe prints that as
            // 3%.
            processData.criticalPercentage += 0.01f * level;
        }

        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(No07PlacementBuffAnimation);
    }

    public override string GetBuffDescribe()
    {
        return string.Format("当血量高于50%时, 增加{0}%的洞悉", level * 1f);
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
    {
        // Casting the enum to its number lets a level be described without a configured instance.
        return string.Format("当血量高于50%时, 增加{0}%的洞悉", (int)levelEnum * 1f);
    }

    public override int GetBuffId()
    {
        return 7;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum,
        object extraData = null)
    {
        // Each call builds a new instance bound to the given control, so setting its level leaves
        // the instance CreateBuff was called on unchanged.
        No07PlacementBuff buff = new No07PlacementBuff(controlBase);
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
