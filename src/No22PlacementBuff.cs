/*
 * Grants a permanent CastSkill-type positive buff that gives PlacementAttack casts a 30% chance to
 * add an immediate heal to the CastSkillProcessorData. Casts of any other skill id pass through
 * unchanged, and the same data object is returned in every case.
 */
using UnityEngine;

public class No22PlacementBuff : BuffBase
{
    public No22PlacementBuff(ControlBase controlBase = null) : base(
        controlBase,
        BuffType.CastSkill,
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
        var processData = data as CastSkillProcessorData;
        // Only the PlacementAttack skill id reaches the roll. Each such cast rolls independently,
        // so nothing carries over between attacks.
        if (processData.skillId == (int)SkillIdEnum.PlacementAttack)
        {
            // A float drawn from 0 to 1 and compared with < 0.3 gives about a 30% chance, matching
            // the figure in the description.
            if (UnityEngine.Random.Range(0f, 1f) < 0.3f)
            {
                // Adds 0.001 per level. Level 3 adds 0.003, which level * 0.1f prints as 0.3%.
                processData.immediateHpPercentage += 0.001f * level;
            }
        }


        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(No22PlacementBuffAnimation);
    }

    public override string GetBuffDescribe()
    {
        return string.Format("当普通攻击时，30%几率回复{0}%血量", level * 0.1f);
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
    {
        return string.Format("当普通攻击时，30%几率回复{0}%血量", (int)levelEnum * 0.1f);
    }

    public override int GetBuffId()
    {
        return 22;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum,
        object extraData = null)
    {
        // Each call creates a fresh instance bound to the given control at the requested level.
        No22PlacementBuff buff = new No22PlacementBuff(controlBase);
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
