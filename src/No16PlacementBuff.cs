/*
 * Grants a timed, stand-alone positive buff, passing 2 as its final base argument, that raises
 * attackSpeedPercentage unconditionally on each pass. No25PlacementBuff requests id 16 from
 * PlacementBuffManager and applies copies of this buff when its chance roll succeeds.
 */
using UnityEngine;

public class No16PlacementBuff : BuffBase
{
    public No16PlacementBuff(ControlBase controlBase = null) : base(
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

        // Adds 0.005 per level. Level 6 adds 0.03, which level * 0.5f shows as 3%.
        processData.attackSpeedPercentage += 0.005f * level;

        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(No16PlacementBuffAnimation);
    }

    public override string GetBuffDescribe()
    {
        // The seconds shown come from GetBuffTime, so the text follows the buff's configured time.
        return string.Format("增加攻速{0}%，持续{1}秒", level * 0.5f, GetBuffTime());
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
    {
        return string.Format("增加攻速{0}%，持续{1}秒", (int)levelEnum * 0.5f, GetBuffTime());
    }

    public override int GetBuffId()
    {
        return 16;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum,
        object extraData = null)
    {
        // Each call creates a fresh per-owner instance for every application.
        No16PlacementBuff buff = new No16PlacementBuff(controlBase);
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
