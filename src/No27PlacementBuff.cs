/*
 * Grants a permanent CastSkill-type buff that gives PlacementAttack casts a 30% chance to apply a
 * fresh copy of the timed healing buff with id 18 to its own owner. The copy is created at this
 * buff's level. Nothing in the CastSkillProcessorData is changed. The heal arrives later through
 * the copy's own one-second ticks, after PlacementBuffManager, CreateBuff and BuffUtil.TakeBuff
 * put it in place.
 */
using UnityEngine;

public class No27PlacementBuff : BuffBase
{
    public No27PlacementBuff(ControlBase controlBase = null) : base(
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
        // Casts of any other skill id skip the roll and return the data as received.
        if (processData.skillId == (int)SkillIdEnum.PlacementAttack)
        {
            if (UnityEngine.Random.Range(0f, 1f) < 0.3f)
            {
                // Id 18 matches No18PlacementBuff's GetBuffId value. CreateBuff on the fetched
                // instance produces a fresh copy whose timer starts at 0.
                var buff = Singleton<PlacementBuffManager>.Instance.GetBuff(18);
                // Casting the level back to the enum gives the copy the same level. Level 4 means
                // 0.002 immediateHpPercentage per tick in the copy.
                var addBuff = buff.CreateBuff(controlBase, (EquipmentLevelEnum)level);
                // Places the heal-over-time copy on this trigger's own controlBase.
                BuffUtil.TakeBuff(controlBase, addBuff);
            }
        }


        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(NoneBuffAnimation);
    }

    public override string GetBuffDescribe()
    {
        // Uses a 0.05 factor to match the copy's 0.0005-per-level tick, so level 4 reads as 0.2%.
        return string.Format("当普通攻击时，30%几率回复{0}%血量，持续2秒", level * 0.05f);
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum)
    {
        return string.Format("当普通攻击时，30%几率回复{0}%血量，持续2秒", (int)levelEnum * 0.05f);
    }

    public override int GetBuffId()
    {
        return 27;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum,
        object extraData = null)
    {
        No27PlacementBuff buff = new No27PlacementBuff(controlBase);
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
