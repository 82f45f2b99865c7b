/*
 * Damage-reduction skill: Cast registers the skill and starts a 10 second cooldown. ProcessEffect
 * gives one random ally buff 11, with a reduction value lasting 5.01 seconds, then destroys the
 * skill.
 */
using UnityEngine;

/// <summary>
/// 玩法位面技能：降低受到伤害
/// 数值:随机一名队友降低伤害[ 防御力 * (100 + 战斗位等级 *1)/100 * 0.2]，持续5.01秒
/// </summary>
public class DecreaseGetDemageSkill : UltimatePanelPlacementSkill
{
    public override UltimatePanelPlacementSkill CreateSkill()
    {
        return new DecreaseGetDemageSkill();
    }

    public override void Cast(ControlBase controlBase, ISkill skill)
    {
        skill.Create();
        skillCD = GetSkillTotalCD();
        SingletonMono<SkillManager>.Instance.AddCDSkill(this);
    }
    
    public override void ProcessEffect(ISkill skill)
    {
        // 20% of the caster's armor scaled by (100 + level)%, e.g. 100 armor at level 50 gives 30.
        var decreaseValue = skill.GetCaster().armor * ((100f + GetLevel() * 1f) / 100f) * .2f;
        var unitList = SingletonMono<UnitManager>.Instance.GetTeamUnit(skill.GetCaster());
        
        // Integer Random.Range excludes the upper bound, so any list index can be picked.
        var index = Random.Range(0, unitList.Count);
        var target = unitList[index];
        
        BuffUtil.TakeBuff(target, Singleton<PlacementBuffManager>.Instance.GetBuff(11)
            .CreateBuff(target, EquipmentLevelEnum.White,
                new DecreaseGetDemageValueObject
                    { decreaseGetDemageValue = decreaseValue, restTime = 5.01f }));
        skill.Destroy();
    }

    public override float GetSkillTotalCD()
    {
        return 10f;
    }
}
