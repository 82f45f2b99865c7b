/// <summary>
/// Assassination strike: Cast only calls skill.Create, and ProcessEffect deals the caster's attack
/// scaled by (400 + 5.3 × level)% to the enemies from GetAgainstUnit. It hits all of them when
/// there are two or fewer, otherwise only the last two in the list, then calls skill.Destroy. At
/// level 10 the multiplier is 4.53.
/// </summary>
public class AssassinateSkill : UltimatePanelPlacementSkill
{
    public override UltimatePanelPlacementSkill CreateSkill()
    {
        return new AssassinateSkill();
    }

    public override void Cast(ControlBase controlBase, ISkill skill)
    {
        skill.Create();
    }
    //暗杀
    public override void ProcessEffect(ISkill skill)
    {
        var demage = skill.GetCaster().attack * ((400f + GetLevel() * 5.3f) / 100f);
        var unitList = SingletonMono<UnitManager>.Instance.GetAgainstUnit(skill.GetCaster());
        
        if (unitList.Count <= 2)
        {
            for (int i = 0; i < unitList.Count; i++)
            {
                ControlBase target = unitList[i];
                EffectUtils.TakeEffect(target, "SkillEffect/V2/Assassinate", ControlSkeletonEnum.Body);
                DemageUtil.TakeDemage(target, skill.GetCaster(), demage, skill.GetId());
            }
        }
        else
        {
            // Counts down from the last index, e.g. with 5 enemies i is 4 then 3.
            for (int i = unitList.Count - 1; i >= unitList.Count - 2; i--)
            {
                ControlBase target = unitList[i];
                EffectUtils.TakeEffect(target, "SkillEffect/V2/Assassinate", ControlSkeletonEnum.Body);
                DemageUtil.TakeDemage(target, skill.GetCaster(), demage, skill.GetId());
            }
        }
        skill.Destroy();
    }
}
