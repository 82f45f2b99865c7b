/*
 * Grants a timed, stand-alone positive buff, passing 2 as its final base argument, that raises
 * magicAttackPercentage on every pass without an hp check. No28PlacementBuff applies copies of it
 * by asking PlacementBuffManager for id 19 when its chance roll succeeds.
 */
using UnityEngine;

public class No19PlacementBuff : BuffBase
{
    public No19PlacementBuff(ControlBase controlBase = null) : base(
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

        // Adds 0.005 per level. Level 4 adds 0.02, shown as 2% via level * 0.5f.
        processData.magicAttackPercentage += 0.005f * level;

        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(No19PlacementBuffAnimation);
    }

    public override string GetBuffDescribe()
    {
        // The duration in the text is whatever GetBuffTime reports, not a literal.
        return string.Format("增加{0}%魔法攻击，持续{1}秒", level * 0.5f, GetBuffTime());
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
    {
        return string.Format("增加{0}%魔法攻击，持续{1}秒", (int)levelEnum * 0.5f, GetBuffTime());
    }

    public override int GetBuffId()
    {
        return 19;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum,
        object extraData = null)
    {
        // Each call creates a new per-owner instance, with its level set from the equipment level.
        No19PlacementBuff buff = new No19PlacementBuff(controlBase);
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
