/*
 * Grants a timed, stand-alone positive buff, passing 2 as its final base argument, that raises
 * energyRecoveryPercentage on every pass with no hp condition. No26PlacementBuff fetches id 16's
 * neighbour, id 17, from PlacementBuffManager and applies copies of this buff on a successful
 * chance roll.
 */
using UnityEngine;

public class No17PlacementBuff : BuffBase
{
    public No17PlacementBuff(ControlBase controlBase = null) : base(
        controlBase,
        BuffType.Continuous,
        BuffEffectType.PositiveBuff,
        BuffCoverType.StandAlone,
        2)
    {
    }

    public override int GetPriority()
    {
        return 0;
    }


    public override object ProcessBuffEffect(object data)
    {
        var processData = data as PropertyProcessorData;

        // Adds 0.005 per level. Level 2 adds 0.01, shown as 1% through level * 0.5f.
        processData.energyRecoveryPercentage += 0.005f * level;

        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(No17PlacementBuffAnimation);
    }

    public override string GetBuffDescribe()
    {
        // Reads its duration from GetBuffTime instead of hard-coding it.
        return string.Format("增加{0}%能量回复速度，持续{1}秒", level * 0.5f, GetBuffTime());
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
    {
        return string.Format("增加{0}%能量回复速度，持续{1}秒", (int)levelEnum * 0.5f, GetBuffTime());
    }

    public override int GetBuffId()
    {
        return 17;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum,
        object extraData = null)
    {
        // Each call creates a new instance bound to the given control at the requested level.
        No17PlacementBuff buff = new No17PlacementBuff(controlBase);
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
