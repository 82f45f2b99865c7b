/*
 * Grants a permanent, stand-alone positive buff that raises energyRecoveryPercentage only while
 * the owner's hp ratio is below half. ProcessBuffEffect mutates the PropertyProcessorData it is
 * given and returns that same object. CreateBuff yields per-owner copies at an equipment level.
 */
using UnityEngine;

public class No10PlacementBuff : BuffBase
{
    public No10PlacementBuff(ControlBase controlBase = null) : base(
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
        // Strictly below half: at exactly 50% no bonus.
        if (processData.hp / processData.maxHp < 0.5f)
        {
            // The bonus is 0.01 per level. Level 4 adds 0.04, shown in the description as 4%.
            processData.energyRecoveryPercentage += 0.01f * level;
        }

        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(No10PlacementBuffAnimation);
    }

    public override string GetBuffDescribe()
    {
        return string.Format("当血量低于50%时, 增加{0}%的能量恢复速度", level * 1f);
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
    {
        // The enum's numeric value stands in for level, so this text can be built for any level
        // without an instance.
        return string.Format("当血量低于50%时, 增加{0}%的能量恢复速度", (int)levelEnum * 1f);
    }

    public override int GetBuffId()
    {
        return 10;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum,
        object extraData = null)
    {
        // Each call creates a fresh instance for the given control, so the level set here belongs
        // to that owner only.
        No10PlacementBuff buff = new No10PlacementBuff(controlBase);
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
