/*
 * Heal-over-time skill: Cast registers the skill and starts a 10 second cooldown. ProcessEffect
 * gives the ally with the lowest HpRate buff 7, with a heal value and a 5.01 second duration, then
 * destroys the skill.
 */
using System.Linq;

/// <summary>
/// 玩法位面技能：持续治疗-生命为基础
/// ps：此skill与cureSkill不同点: 100%选取生命值最低的同一目标
/// </summary>
public class ContinueCureSkill : UltimatePanelPlacementSkill
{
    public override UltimatePanelPlacementSkill CreateSkill()
    {
        return new ContinueCureSkill();
    }

    public override void Cast(ControlBase controlBase, ISkill skill)
    {
        skill.Create();
        skillCD = GetSkillTotalCD();
        SingletonMono<SkillManager>.Instance.AddCDSkill(this);
    }

    public override void ProcessEffect(ISkill skill)
    {
        // 40% of the caster's cure bonus scaled by (100 + level)%, e.g. 100 at level 0 gives 40.
        var addcureValue = skill.GetCaster().cureAddition * ((100f + GetLevel() * 1f) / 100f) *0.4f;
        var unitList = SingletonMono<UnitManager>.Instance.GetTeamUnit(skill.GetCaster());
        unitList.Sort((a, b) => a.HpRate.CompareTo(b.HpRate));
        var target = unitList.FirstOrDefault();
        BuffUtil.TakeBuff(target, Singleton<PlacementBuffManager>.Instance.GetBuff(7)
            .CreateBuff(target, EquipmentLevelEnum.White,
                new ContinueCureValueObject{cureValue = addcureValue, restTime = 5.01f}));
        skill.Destroy();
    }

    public override float GetSkillTotalCD()
    {
        return 10f;
    }
}
