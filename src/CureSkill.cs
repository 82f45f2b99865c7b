/// <summary>
/// 玩法位面技能:治疗
/// 数值；所有存活队友恢复 (1 * (100 + 战斗位等级 * 1)/100 * 施法者的治疗加成)点生命值
/// </summary>
public class CureSkill : UltimatePanelPlacementSkill
{
    public override UltimatePanelPlacementSkill CreateSkill()
    {
        return new CureSkill();
    }
    
    public override void Cast(ControlBase controlBase, ISkill skill)
    {
        skill.Create();
    }

    public override void ProcessEffect(ISkill skill)
    {
        // The caster's cure bonus scaled by (100 + level)%, e.g. 80 at level 25 gives 100.
        var addcureValue = 1 * ((100f + GetLevel() * 1f) / 100f) * skill.GetCaster().cureAddition;
        var unitList = SingletonMono<UnitManager>.Instance.GetTeamUnit(skill.GetCaster());
        // Heals every ally when there are at most two; otherwise only the two with the lowest
        // HpRate.
        if (unitList.Count <= 2)
        {
            for (int i = 0; i < unitList.Count; i++)
            {
                ControlBase control = unitList[i];
                EffectUtils.TakeEffect(control, "SkillEffect/V2/Cure", ControlSkeletonEnum.Foot);
                CureUtil.TakeCure(control, addcureValue);
            }
        }
        else
        {
            // Ascending sort puts the most wounded allies, by HpRate, at indices 0 and 1.
            unitList.Sort((a, b) => a.HpRate.CompareTo(b.HpRate));
            // Loops over every unit but acts only when i is 0 or 1.
            for (int i = 0; i < unitList.Count; i++)
            {
                if (i < 2)
                {
                    ControlBase control = unitList[i];
                    EffectUtils.TakeEffect(control, "SkillEffect/V2/Cure", ControlSkeletonEnum.Foot);
                    CureUtil.TakeCure(control, addcureValue);
                }
            }
        }
        skill.Destroy();
    }
}
