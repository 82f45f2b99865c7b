/*
 * Attack-lowering skill: Cast registers the skill and starts a 10 second cooldown. ProcessEffect
 * gives one random enemy buff 10, with a reduction value and a 5.01 second duration, then destroys
 * the skill; no enemies means no buff.
 */
using UnityEngine;

/// <summary>
/// 玩法技能:降低攻击力
/// 数值：施法者暴击加成*（ 100+当前战斗技能等级*1)/100*0.2，持续5.01s
/// </summary>
public class DecreaseAttackPowerSkill : UltimatePanelPlacementSkill
{
    public override UltimatePanelPlacementSkill CreateSkill()
    {
        return new DecreaseAttackPowerSkill();
    }

    public override void Cast(ControlBase controlBase, ISkill skill)
    {
        skill.Create();
        skillCD = GetSkillTotalCD();
        SingletonMono<SkillManager>.Instance.AddCDSkill(this);
    }
    
    public override void ProcessEffect(ISkill skill)
    {
        // 20% of the caster's critical bonus scaled by (100 + level)%, e.g. 50 at level 0 gives
        // 10.
        var decreaseValue = skill.GetCaster().criticalAddition * ((100f + GetLevel() * 1f) / 100f) * .2f;
        var unitList = SingletonMono<UnitManager>.Instance.GetAgainstUnit(skill.GetCaster());
        if (unitList.Count == 0)
        {
            skill.Destroy();
            return;
        }
        
        // One random enemy.
        var index = Random.Range(0, unitList.Count);
        var target = unitList[index];
        BuffUtil.TakeBuff(target, Singleton<PlacementBuffManager>.Instance.GetBuff(10)
            .CreateBuff(target, EquipmentLevelEnum.White,
                new DecreaseAttackPowerValueObject { decreaseValue = decreaseValue, restTime = 5.01f }));
        skill.Destroy();
    }

    public override float GetSkillTotalCD()
    {
        return 10f;
    }
}
