/*
 * Grants a permanent CastSkill-type buff that gives PlacementAttack casts a 30% chance to apply a
 * fresh copy of the timed magic-attack buff with id 19 to its own owner. The copy is created at
 * the same level. The CastSkillProcessorData passes through unchanged, and the whole effect runs
 * through PlacementBuffManager, CreateBuff and BuffUtil.TakeBuff.
 */
using UnityEngine;

public class No28PlacementBuff : BuffBase
{
    public No28PlacementBuff(ControlBase controlBase = null) : base(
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
        // Only the PlacementAttack skill id leads to the roll, and each qualifying cast rolls
        // independently.
        if (processData.skillId == (int)SkillIdEnum.PlacementAttack)
        {
            if (UnityEngine.Random.Range(0f, 1f) < 0.3f)
            {
                // Id 19 matches No19PlacementBuff's GetBuffId value. The fetched instance is used
                // only to call CreateBuff, never applied itself.
                var buff = Singleton<PlacementBuffManager>.Instance.GetBuff(19);
                // Carries this buff's level into the copy. Level 4 gives a 0.02
                // magicAttackPercentage bonus, shown as 2%.
                var addBuff = buff.CreateBuff(controlBase, (EquipmentLevelEnum)level);
                // The copy is applied to the same controlBase that owns this trigger.
                BuffUtil.TakeBuff(controlBase, addBuff);
            }
        }


        return data;
    }

    public override System.Type GetAnimationType()
    {
        // Uses NoneBuffAnimation here, while the applied copy reports No19PlacementBuffAnimation.
        return typeof(NoneBuffAnimation);
    }

    public override string GetBuffDescribe()
    {
        return string.Format("当普通攻击时，30%几率增加{0}%魔法攻击，持续2秒", level * 0.5f);
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
    {
        return string.Format("当普通攻击时，30%几率增加{0}%魔法攻击，持续2秒", (int)levelEnum * 0.5f);
    }

    public override int GetBuffId()
    {
        return 28;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum,
        object extraData = null)
    {
        No28PlacementBuff buff = new No28PlacementBuff(controlBase);
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
