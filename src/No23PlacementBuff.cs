/*
 * Grants a permanent CastSkill-type positive buff that gives PlacementAttack casts a 30% chance to
 * add flat energy to the CastSkillProcessorData. Casts of other skills are returned untouched, and
 * the same object is handed back whether or not the roll succeeds.
 */
using UnityEngine;

public class No23PlacementBuff : BuffBase
{
    public No23PlacementBuff(ControlBase controlBase = null) : base(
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
        // Only the PlacementAttack skill id triggers the roll, and every qualifying cast rolls on
        // its own.
        if (processData.skillId == (int)SkillIdEnum.PlacementAttack)
        {
            if (UnityEngine.Random.Range(0f, 1f) < 0.3f)
            {
                // The energy is a flat amount equal to the level, not a percentage. Level 3 adds 3
                // energy.
                processData.immediateEnergy += level;
            }
        }

        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(No23PlacementBuffAnimation);
    }

    public override string GetBuffDescribe()
    {
        // Passes level unscaled, since the energy added equals the level itself.
        return string.Format("当普通攻击时，30%几率回复{0}点能量", level);
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
    {
        return string.Format("当普通攻击时，30%几率回复{0}点能量", (int)levelEnum);
    }

    public override int GetBuffId()
    {
        return 23;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum,
        object extraData = null)
    {
        // Each call returns a fresh instance per owner, with the level taken from the equipment
        // level.
        No23PlacementBuff buff = new No23PlacementBuff(controlBase);
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
