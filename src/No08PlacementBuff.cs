/*
 * Grants a permanent, stand-alone positive buff that raises attackPercentage only while the
 * owner's hp ratio is below half. Otherwise the PropertyProcessorData passes through untouched,
 * and the same object is returned in every case.
 */
using UnityEngine;

public class No08PlacementBuff : BuffBase
{
    public No08PlacementBuff(ControlBase controlBase = null) : base(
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
        // Strictly below half: at exactly 50% no bonus applies.
        if (processData.hp / processData.maxHp < 0.5f)
        {
            // The bonus is 0.01 per level. Level 5 adds 0.05, and the description prints that as
            // 5%.
            processData.attackPercentage += 0.01f * level;
        }

        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(No08PlacementBuffAnimation);
    }

    public override string GetBuffDescribe()
    {
        return string.Format("当血量低于50%时, 增加{0}%的攻击力", level * 1f);
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
    {
        // The enum's numeric value is the level shown, so a level can be previewed without an
        // instance.
        return string.Format("当血量低于50%时, 增加{0}%的攻击力", (int)levelEnum * 1f);
    }

    public override int GetBuffId()
    {
        return 8;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum,
        object extraData = null)
    {
        // Each call returns a fresh instance bound to the given control, so every owner carries
        // its own level.
        No08PlacementBuff buff = new No08PlacementBuff(controlBase);
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
