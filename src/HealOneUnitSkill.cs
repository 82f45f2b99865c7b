/// <summary>
/// 玩法位面技能：治疗目标
/// </summary>
public class HealOneUnitSkill : UltimatePanelPlacementSkill
{
    public override void Cast(ControlBase controlBase, ISkill skill)
    {
        skill.Create();
        AudioController.Instance.SoundPlay("cure_one", 1f);
    }

    public override void ProcessEffect(ISkill skill)
    {
        var unitList = SingletonMono<UnitManager>.Instance.GetTeamUnit(skill.GetCaster());
        // Indexing 0 requires at least one team unit.
        var targetUnit = unitList[0];
        for (int i = 0; i < unitList.Count; i++)
        {
            var item = unitList[i];
            // Strict less-than keeps the earliest unit when HP ratios tie.
            if (item.hp / item.maxHp < targetUnit.hp / targetUnit.maxHp)
            {
                targetUnit = item;
            }
        }

        // Twice the caster's intelligence scaled by (100 + 3 × level)%, e.g. 50 at level 10 heals
        // 130.
        float healValue = skill.GetCaster().intel * 2 * ((100f + GetLevel() * 3) / 100f);
        EffectUtils.TakeEffect(targetUnit, "SkillEffect/HealOneUnitSkill", ControlSkeletonEnum.Body);
        CureUtil.TakeCure(targetUnit, healValue);
        skill.Destroy();
    }
}
