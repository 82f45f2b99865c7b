/*
 * Burn skill: Cast registers the skill and starts a 10 second cooldown. ProcessEffect then picks
 * one random enemy and gives it buff 8, carrying the damage, the caster and a 5.01 second
 * duration, and destroys the skill.
 */
using UnityEngine;

/// <summary>
/// 玩法位面技能:灼烧
/// 随机选取一个敌人进行灼烧，伤害x1魔法。
/// </summary>
public class BurnSkill : UltimatePanelPlacementSkill
{
    public override UltimatePanelPlacementSkill CreateSkill()
    {
        return new BurnSkill();
    }

    public override void Cast(ControlBase controlBase, ISkill skill)
    {
        skill.Create();
        skillCD = GetSkillTotalCD();
        SingletonMono<SkillManager>.Instance.AddCDSkill(this);
    }
    
    public override void ProcessEffect(ISkill skill)
    {
        // Magic attack scaled by (100 + level)%, e.g. 200 magic attack at level 10 gives 220.
        var demage = skill.GetCaster().magicAttack * ((100f + GetLevel() * 1f) / 100f) * 1f;
        var unitList = SingletonMono<UnitManager>.Instance.GetAgainstUnit(skill.GetCaster());
        // With no enemies the skill ends without a buff.
        if (unitList.Count == 0)
        {
            skill.Destroy();
            return;
        }
        
        // Random.Range with int arguments excludes the upper bound, so the index is always valid.
        var index = Random.Range(0, unitList.Count);
        var target = unitList[index];
        
       BuffUtil.TakeBuff(target, Singleton<PlacementBuffManager>.Instance.GetBuff(8)
           .CreateBuff(target, EquipmentLevelEnum.White,
               new BurnValueObject{burnValue = demage, skillId = 25, caster = skill.GetCaster(), restTime = 5.01f}));
       skill.Destroy();
    }

    public override float GetSkillTotalCD()
    {
        return 10f;
    }
}
